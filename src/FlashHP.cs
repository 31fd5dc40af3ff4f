/*
 * Makes the attached Image pulse by tweening its color toward transparent and back endlessly while
 * enabled. Disabling kills the tween and resets the color.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FlashHp : MonoBehaviour
{
    Image FlashIma;
    private void Awake()
    {

        FlashIma = GetComponent<Image>();
    }
    void OnEnable()
    {
        FlashIma.DOColor(new Color(255,255,255,0), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }
    void OnDisable()
    {
        FlashIma.DOKill();
        FlashIma.color = new Color(255,255,255,255);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
