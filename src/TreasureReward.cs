using UnityEngine;

[System.Serializable]
public class RewardDatasItem
{
    public Constant.T_IitemType rewardType;
    public int rewardNums;
    public int rate;
    [System.NonSerialized]
    public bool beGet;
}

/// <summary>
/// Simpler reward display that fills each item's two Text children with a label and an amount.
/// </summary>
public class TreasureReward : MonoBehaviour
{
    public Transform[] rewardItems;
    public RewardDatasItem[] rewardDatas;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BtnBack()
    {
        gameObject.SetActive(false);
    }

    public void BtnAgain()
    {

    }

    public void getTreasureReward(int getNum)
    {
        hideRewardItems();
        // Counts beyond the number of item slots are ignored.
        for (int i = 0; i < getNum; i++)
        {
            if (i < rewardItems.Length)
            {
                rewardItems[i].gameObject.SetActive(true);
                addReward(i);
            }
        }
    }

    void addReward(int index)
    {
        // The roll is 1..99. The running sum includes each entry's own rate, so the first entry
        // with a nonzero rate whose cumulative rate is at or above the roll wins. If none qualifies,
        // the slot keeps its old text.
        int _randomRate = UnityEngine.Random.Range(1, 100);
        int _rateSum = 0;
        for (int i = 0; i < rewardDatas.Length; i++)
        {
            _rateSum += rewardDatas[i].rate;
            if (_randomRate <= _rateSum && rewardDatas[i].rate != 0 && !rewardDatas[i].beGet)
            {
                // Any type other than Coins or Enargy is labelled as diamonds.
                string _str = "钻石X";
                if (rewardDatas[i].rewardType == Constant.T_IitemType.Coins)
                {
                    _str = "金币X";
                }
                else if (rewardDatas[i].rewardType == Constant.T_IitemType.Enargy)
                {
                    _str = "体力X";
                }
                rewardItems[index].GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = _str;
                rewardItems[index].GetChild(1).gameObject.GetComponent<UnityEngine.UI.Text>().text = rewardDatas[i].rewardNums.ToString();
                break;
            }
        }
    }

    void hideRewardItems()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < rewardDatas.Length; i++)
        {
            // beGet is not serialized and is only cleared here, so every draw starts with all
            // entries selectable.
            rewardDatas[i].beGet = false;
        }
    }
}
