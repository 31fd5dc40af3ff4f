/*
 * Serializable data row: the item an exchange gives, how many of it, and the needNum cost.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FlowerExchangeData
{
    [CNName("兑换物品", false)]
    public LogmentItemEnum itemEnum;
    [CNName("兑换数量", false)]
    public int exchangeNum;
    [CNName("需要小红花数量", false)]
    public int needNum;
}
