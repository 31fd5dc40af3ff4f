/*
 * Serializable health bar settings: the bar instance, its height, how long it shows, and the
 * warning threshold.
 */
using UnityEngine;

[System.Serializable]
public class ShowHpBar
{
    public BiontHp MyHpTF;                         //声明怪物血条

    public float hpBarHeight;                     //血条高度

    public float ShowTime;                        //-1表示一直显示血条，0则默认不显示

    [Range(0f,1)]   
    public float HpWarningNum = 0.2f;                   //小于这个数之后开启 警告血条
}
