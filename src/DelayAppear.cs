/*
 * Each time it is enabled, hides appearObj and shows it again after delayAppearTM seconds of
 * scaled game time.
 */
using UnityEngine;
using System.Collections;

public class DelayAppear : MonoBehaviour
{
    // 延迟显示的物体
    public GameObject appearObj;
    // 延迟显示时间
    public float delayAppearTM;

	void OnEnable ()
    {
        appearObj.SetActive(false);
        StartCoroutine(DoDelayAppear());
	}

    IEnumerator DoDelayAppear()
    {
        yield return new WaitForSeconds(delayAppearTM);
        appearObj.SetActive(true);
    }
}
