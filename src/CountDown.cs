/*
 * Runs a three-second 3-2-1 countdown. On enable it resets the label and starts a shrink tween,
 * and a coroutine changes the digit as time passes. When the count ends it hides itself, unpauses
 * and restarts the background audio.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class CountDown : MonoBehaviour
{
    public Transform CountDownText;

    // Use this for initialization
    void OnEnable()
    {
        CountDownText.localScale = Vector3.one;
        CountDownText.GetComponent<Text>().text = "3";
        // SetUpdate(true) makes the tween ignore Time.timeScale. Three one-second loops shrink the
        // label from 1 to 0.1 once per digit.
        CountDownText.DOScale(Vector3.one * 0.1f, 1f).SetLoops(3).SetUpdate(true);
        StartCoroutine(SetCountDown());
    }

    IEnumerator SetCountDown()
    {
        // Elapsed time is measured from this start value, so the label changes to 2 at 1 s and to
        // 1 at 2 s, and the countdown ends at 3 s.
        var IntervalTime = Tool.unscaledTime;
        while (Tool.unscaledTime - IntervalTime < 1f)
        {
            yield return null;
        }
        CountDownText.GetComponent<Text>().text = "2";
        while (Tool.unscaledTime - IntervalTime >= 1f && Tool.unscaledTime - IntervalTime < 2f)
        {
            yield return null;
        }
        CountDownText.GetComponent<Text>().text = "1";
        while (Tool.unscaledTime - IntervalTime >= 2f && Tool.unscaledTime - IntervalTime < 3f)
        {
            yield return null;
        }

        gameObject.SetActive(false);
        TimeScale.SetPause(false);
        SoundEffectMgr.self.bgAS.Play();
    }
}
