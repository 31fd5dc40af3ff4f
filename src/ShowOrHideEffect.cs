/*
 * Enabling shows showTF and hides the optional HideTF; disabling hides both, so neither stays
 * visible once this object is off.
 */
using UnityEngine;

public class ShowOrHideEffect : MonoBehaviour
{
    public Transform showTF;
    public Transform HideTF;
    private Biont MyBiont;

    void Awake()
    {
        MyBiont = GetComponentInParent<Biont>();
    }
    void OnEnable()
    {
        showTF.gameObject.SetActive(true);
        if (HideTF)
        {
            HideTF.gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {
        showTF.gameObject.SetActive(false);
        if (HideTF)
        {
            HideTF.gameObject.SetActive(false);
        }
    }
}
