/*
 * Runs a singleton panel that spends flower items on exchange entries grouped by ExchangeType.
 * openPanel redraws the selected type and the current flower count. The type buttons switch the
 * type, and the two exchange buttons trade entry 0 or 1 of that type's list. The first two types
 * grant a role, raise its level and open PanelFlowerGet; the third adds one item.
 * GetFlowerForEndLevel stands apart: it rolls a chapter-based flower reward, cuts it down once a
 * PlayerPrefs running total gets high, and returns 0 unless beLaborDay is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One inspector-edited group holds the ExchangeType it belongs to and its entries in order, and an
/// entry's index is the index of the exchange button that trades it.
/// </summary>
[System.Serializable]
public class FlowerExchange
{
    [CNName("兑换类型")]
    public ExchangeType exchangeType;
    public List<FlowerExchangeData> flowerExchangeDataList = new List<FlowerExchangeData>();
}

public class PanelFlowerExchange : PanelBase
{
    const string panelName = "PanelFlowerExchange";
    public static PanelFlowerExchange self;

    /// <summary>
    /// One on-screen slot. exchangeImg holds one image per type, indexed by the (int) value of
    /// ExchangeType; null entries are allowed and skipped.
    /// </summary>
    [System.Serializable]
    public class ExchangeShowItem
    {
        public Transform exchangeTF;
        public Text exchangeItemName;
        public Text exchangeNeedNum;
        public List<Transform> exchangeImg = new List<Transform>();
    }

    public Button btnBack;
    public Button btnExchange1;
    public Button btnExchange2;
    public Button btnExchangeType1;
    public Button btnExchangeType2;
    public Button btnExchangeType3;

    public Text flowerExchangeNum;

    public SelectButton selectButton;

    /// <summary>
    /// Slots are matched to entries by index, so this list needs at least as many slots as the
    /// longest flowerExchangeDataList.
    /// </summary>
    public List<ExchangeShowItem> exchangeItemList = new List<ExchangeShowItem>();
    public List<FlowerExchange> flowerExchangeLists = new List<FlowerExchange>();

    /// <summary>
    /// Holds the enum's default value until a type button is pressed, and is kept between openings,
    /// so reopening shows the last chosen type.
    /// </summary>
    private ExchangeType exchangeType;
    public static int getFlowerNumInDay;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Looks the panel up through UiMgr only while self is null; OnDestroy clears self, so a
    /// destroyed panel is looked up again on the next call.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelFlowerExchange>();
        }
        self.openPanel();
    }

    void Awake()
    {
        AddEventListener(new GameObject[] { btnBack.gameObject, btnExchange1.gameObject, btnExchange2.gameObject, btnExchangeType1.gameObject, btnExchangeType2.gameObject, btnExchangeType3.gameObject });
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        self = null;
    }

    void openPanel()
    {
        gameObject.SetActive(true);
        ShowExchangeType();
        ShowFlowerNum();
    }

    void exitPanel()
    {
        gameObject.SetActive(false);
    }
    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnExchange1.gameObject)
        {
            BtnExchange(0);
        }
        else if (go == btnExchange2.gameObject)
        {
            BtnExchange(1);
        }
        else if (go == btnExchangeType1.gameObject)
        {
            BtnExchangeType(ExchangeType.兑换熊大);
        }
        else if (go == btnExchangeType2.gameObject)
        {
            BtnExchangeType(ExchangeType.兑换熊二);
        }
        else if (go == btnExchangeType3.gameObject)
        {
            BtnExchangeType(ExchangeType.兑换道具);
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnExchange(int exchangeIndex)
    {
        DoExchangeItem(exchangeIndex);
    }

    public void BtnExchangeType(ExchangeType exchangeType)
    {
        this.exchangeType = exchangeType;
        ShowExchangeType();
    }

    /// <summary>
    /// Hides every slot first so that slots past the new list's length stay hidden, then highlights
    /// the type in SelectButton by its int value. It fills the slots from the first group whose
    /// type matches, and if no group matches, all slots stay hidden.
    /// </summary>
    void ShowExchangeType()
    {
        HideTFs();
        selectButton.SetSelectButton((int)exchangeType);
        for (int i = 0; i < flowerExchangeLists.Count; i++)
        {
            if (exchangeType == flowerExchangeLists[i].exchangeType)
            {
                ShowExchangeItem(flowerExchangeLists[i].flowerExchangeDataList);
                return;
            }
        }
    }

    /// <summary>
    /// Entry i fills slot i with the item name and the flower cost. Inside each slot only the image
    /// whose index equals the current type's int value is shown; for example, type value 2 leaves
    /// only exchangeImg[2] active.
    /// </summary>
    void ShowExchangeItem(List<FlowerExchangeData> flowerExchangeDataList)
    {
        for (int i = 0; i < flowerExchangeDataList.Count; i++)
        {
            ExchangeShowItem exchangeShowItem = exchangeItemList[i];
            exchangeShowItem.exchangeTF.gameObject.SetActive(true);
            exchangeShowItem.exchangeItemName.text = ItemManager.GetInstance.GetItem(flowerExchangeDataList[i].itemEnum).name;
            exchangeShowItem.exchangeNeedNum.text = flowerExchangeDataList[i].needNum.ToString();
            for (int j = 0; j < exchangeShowItem.exchangeImg.Count; j++)
            {
                if (exchangeShowItem.exchangeImg[j] != null)
                {
                    if (j == (int)exchangeType)
                    {
                        exchangeShowItem.exchangeImg[j].gameObject.SetActive(true);
                    }
                    else
                    {
                        exchangeShowItem.exchangeImg[j].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void ShowFlowerNum()
    {
        flowerExchangeNum.text = ItemManager.GetInstance.GetItem(LogmentItemEnum.Item_Prop_Flower).Count.ToString();
    }

    void HideTFs()
    {
        for (int i = 0; i < exchangeItemList.Count; i++)
        {
            exchangeItemList[i].exchangeTF.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// An index with no matching entry returns null, and the click then does nothing, not even a
    /// refresh of the count.
    /// </summary>
    void DoExchangeItem(int exchangeIndex)
    {
        FlowerExchangeData flowerExchangeData = GetFlowerExchangeData(exchangeType, exchangeIndex);
        if (flowerExchangeData == null)
        {
            return;
        }
        switch (exchangeType)
        {
            case ExchangeType.兑换熊大:
            case ExchangeType.兑换熊二:
                {
                    Role role=LogmentMgr.self.GetLogmentItemRole(flowerExchangeData.itemEnum);
                    // Tanks are checked in _savePlayers and planes in _saveFollowC, and a level
                    // above 0 counts as already owned: a tip is shown and nothing is spent. Any
                    // other roleType skips this check and goes straight to the purchase.
                    if ((role.roleType==RoleType.T_Tank&&Data.self._savePlayers[role.roleI].level>0)||(role.roleType==RoleType.T_Plane&&Data.self._saveFollowC[role.roleI].level>0))
                    {
                        UiMgr.self.panelShowTips.ShowWordTips("您已拥有" + ItemManager.GetInstance.GetItem(flowerExchangeData.itemEnum).name + "，请兑换其他物品！");
                    }
                    else
                    {
                        LogData logData = new LogData(ItemTypeEnum.Item_Buy, (int)flowerExchangeData.itemEnum, flowerExchangeData.needNum, CostTypeEnum.Cost_Diamond, 140);
                        if (ItemManager.GetInstance.UseItem(LogmentItemEnum.Item_Prop_Flower, flowerExchangeData.needNum, logData))
                        {
                            Data.self.UpRoleLv(role.roleType, role.roleI, 1);
                            PanelFlowerGet.OpenPanel(role);
                        }
                        else
                        {
                            UiMgr.self.panelShowTips.ShowWordTips("您拥有的小红花不足，请继续收集！");
                        }
                    }
                }
                break;
            // The item type has no ownership check, so each successful spend adds one more item
            // and can be repeated.
            case ExchangeType.兑换道具:
                {
                    LogData logData = new LogData(ItemTypeEnum.Item_Buy, (int)flowerExchangeData.itemEnum, flowerExchangeData.needNum, CostTypeEnum.Cost_Diamond, 140);
                    if (ItemManager.GetInstance.UseItem(LogmentItemEnum.Item_Prop_Flower, flowerExchangeData.needNum, logData))
                    {
                        ItemManager.GetInstance.AddItem(flowerExchangeData.itemEnum, 1);
                        UiMgr.self.panelShowTips.ShowFlowerChangePropAni();
                    }
                    else
                    {
                        UiMgr.self.panelShowTips.ShowWordTips("您拥有的小红花不足，请继续收集！");
                    }
                }
                break;
        }
        ShowFlowerNum();
    }

    /// <summary>
    /// Returns the first group whose type matches and whose list is long enough for the index. A
    /// matching group that is too short is skipped and later groups are still tried; for example,
    /// index 1 against a single one-entry group gives null.
    /// </summary>
    FlowerExchangeData GetFlowerExchangeData(ExchangeType exchangeType, int exchangeIndex)
    {
        FlowerExchangeData flowerExchangeData = null;
        for (int i = 0; i < flowerExchangeLists.Count; i++)
        {
            if (exchangeType == flowerExchangeLists[i].exchangeType && exchangeIndex < flowerExchangeLists[i].flowerExchangeDataList.Count)
            {
                return flowerExchangeLists[i].flowerExchangeDataList[exchangeIndex];
            }
        }
        return flowerExchangeData;
    }

    /// <summary>
    /// Rolls a random integer from chapterI/5+1 to chapterI/5+2 inclusive, since Random.Range
    /// excludes the upper bound for integers. For example, chapterI 7 gives 1+1=2 up to 1+2=3.
    /// </summary>
    public static int GetFlowerForEndLevel(int chapterI, bool beEndless)
    {
        if (!AldeniaManager.self.beLaborDay)
        {
            return 0;
        }
        getFlowerNumInDay = PlayerPrefs.GetInt("getFlowerNumInDay");
        int minflowerFloor = chapterI / 5;
        int minflower = minflowerFloor + 1;
        int maxflower = minflowerFloor + 2;
        int floverNum = UnityEngine.Random.Range(minflower, maxflower + 1);
        // Scaling uses the total stored before this call, with integer division: a roll of 2
        // becomes 0 once the total is past 100 and 1 once it is past 50. The reduced amount is
        // what gets added and saved.
        if (getFlowerNumInDay > 100)
        {
            floverNum /= 3;
        }
        else if (getFlowerNumInDay > 50)
        {
            floverNum /= 2;
        }
        getFlowerNumInDay += floverNum;
        PlayerPrefs.SetInt("getFlowerNumInDay", getFlowerNumInDay);

        return floverNum;
    }
}
