/*
 * Shows exactly one of its form objects by index and hides all the others; an index at or past the
 * array length leaves every object unchanged.
 */
using UnityEngine;

public class DeformationAnima : MonoBehaviour
{
    // 形变的Anima
    public GameObject[] formAniObjs;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void SetDeformationAnima(int index)
    {
        if (index >= formAniObjs.Length)
        {
            return;
        }
        for (int i = 0; i < formAniObjs.Length; i++)
        {
            formAniObjs[i].SetActive(false);
        }
        formAniObjs[index].SetActive(true);
    }
}
