/*
 * Runs the treasure-hunt panel, which offers a normal draw (cost entry 0) and a special draw (cost
 * entry 1), each capped per day by InitSet.self.LimitLuckNum. Opening the panel reloads both daily
 * counters from PlayerPrefs, zeroes them on a new day, and refreshes the labels. A find button
 * first checks the daily cap and then the balance. On success it bumps and saves the counter, logs
 * the spend, deducts the cost and hands the draw to PanelLuckyGet; otherwise it opens a purchase
 * prompt. The counters are static, so the cap checks reflect the last load or increment.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// Price and yield of one draw; findNums is handed to PanelLuckyGet.getTreasureReward after a
/// successful purchase.
/// </summary>
[Serializable]
public class CostLuckyDatas
{
    public Constant.T_IitemType costType;
    public int findNums;
    public int costNums;
}
[Serializable]
public class RewardDatas
{
    public Constant.T_IitemType rewardType;
    public int rewardNums;
    public int percent;
}
/// <summary>
/// Holds the draw config and is reached through the static self set in Awake. PanelLucky.Awake
/// reads costLuckyDatas[0] and [1], so this Awake must run first and the array needs at least two
/// entries.
/// </summary>
public class LuckyData : MonoBehaviour
{
    public static LuckyData self;
    public CostLuckyDatas[] costLuckyDatas;

    public System.Collections.Generic.List<RewardDatas> nomalRewardDatas;
    public System.Collections.Generic.List<RewardDatas> specialRewardDatas;
    public System.Collections.Generic.List<RewardDatas> fixRewardDatas;

    void Awake()
    {
        self = this;

    }
}
public class PanelLucky : PanelBase
{
    private const string panelName = "Lucky";
    public static PanelLucky self;

    public Button btnBack;
    public Button btnFind;
    public Button btnSpecialFind;

    public ShowCostBtn nomalReward;
    public ShowCostBtn specialReward;

    public Text nomalLimitNum;
    public Text specialLimitNum;

    public static int curNomalLuckLimitNum;
    public static int curSpeicalLuckLimitNum;

    static float lastNomalLuckDayTm;
    static float lastSpeicalLuckDayTm;

    static bool beNewDay = false;
    static Action lu;
    /// <summary>
    /// True only when an instance exists and its own GameObject is active; the activity of its
    /// parents is not checked.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null)
        {
            return false;
        }
        else
        {
            if (!self.gameObject.activeSelf)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// self is assigned here from the panel that UiMgr returns, not in Awake, and is cleared in
    /// OnDestroy, so the next call after destruction fetches the panel again.
    /// </summary>
    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform p = UiMgr.self.GetPanel(panelName);
            self = p.GetComponent<PanelLucky>();
        }
        self.openPanel();
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject,
            btnFind.gameObject,
            btnSpecialFind.gameObject);
        SetControlPhoneBack();
        // The cost buttons show entry 0 for the normal draw and entry 1 for the special one, which
        // are the same indexes BtnFind uses.
        nomalReward.setShowBtn(LuckyData.self.costLuckyDatas[0].costType,
            LuckyData.self.costLuckyDatas[0].costNums);
        specialReward.setShowBtn(LuckyData.self.costLuckyDatas[1].costType,
            LuckyData.self.costLuckyDatas[1].costNums);
    }
 
    void OnDestroy()
    {
        self = null;
    }

    void openPanel()
    {
        this.gameObject.SetActive(true);
        // Normal must load before special, because GetNomalLuckLimitNum sets beNewDay and that
        // flag alone decides whether the special counter resets.
        GetNomalLuckLimitNum();
        GetSpeicalLuckLimitNum();

        updateLimitNum();
    }
    void exitPanel()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// A LimitLuckNum of zero or less means there is no cap, so both labels are hidden. Otherwise
    /// each label shows either the cap-reached text or the remaining count; a cap of 5 with 2 used
    /// shows 3.
    /// </summary>
    public void updateLimitNum()
    {
        if (InitSet.self.LimitLuckNum > 0)
        {
            if (CheckNomalLuckLimitNum())
            {
                nomalLimitNum.text = "今日普通寻宝次数已达上限";
            }
            else
            {
                nomalLimitNum.text = "今日还可普通寻宝" + (InitSet.self.LimitLuckNum - curNomalLuckLimitNum) + "次";
            }
            nomalLimitNum.gameObject.SetActive(true);
        }
        else
        {
            nomalLimitNum.gameObject.SetActive(false);
        }

        if (InitSet.self.LimitLuckNum > 0)
        {
            if (CheckSpeicalLuckLimitNum())
            {
                specialLimitNum.text = "今日神秘夺宝次数已达上限";
            }
            else
            {
                specialLimitNum.text = "今日还可神秘夺宝" + (InitSet.self.LimitLuckNum - curSpeicalLuckLimitNum) + "次";
            }
            specialLimitNum.gameObject.SetActive(true);
        }
        else
        {
            specialLimitNum.gameObject.SetActive(false);
        }
    }
    protected override void OnButtonClick(GameObject go)
    {
        // The same sound plays for every button.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnFind.gameObject)
        {
            BtnFind(0);
        }
        else if (go == btnSpecialFind.gameObject)
        {
            BtnFind(1);
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }
    /// <summary>
    /// Index 0 is the normal draw and 1 the special one. The index also selects the costLuckyDatas
    /// entry and offsets the logged item (29 + index).
    /// </summary>
    public void BtnFind(int index)
    {
        if (index == 0)
        {
            if (CheckNomalLuckLimitNum())
            {
                UiMgr.self.panelShowTips.ShowWordTips("今日普通寻宝次数已达上限");
                return;
            }
        }
        else if (index == 1)
        {
            if (CheckSpeicalLuckLimitNum())
            {
                UiMgr.self.panelShowTips.ShowWordTips("今日神秘夺宝次数已达上限");
                return;
            }
        }
        // The daily counter is bumped only after the balance check passes, so a failed purchase
        // uses none of the daily allowance.
        if (Data.self.costMenoyEnough(LuckyData.self.costLuckyDatas[index].costType, LuckyData.self.costLuckyDatas[index].costNums))
        {
            AddLuckLimitNum(index);
            updateLimitNum();

            #region 日志埋点
            // Cost type 0 is logged as cost kind 2, and any other type as 1.
            ConsumeLog log29 = new ConsumeLog((LogmentItemEnum)(29 + index), (CostTypeEnum)((int)LuckyData.self.costLuckyDatas[index].costType != 0 ? 1 : 2), LuckyData.self.costLuckyDatas[index].costNums, ItemTypeEnum.Item_Buy, 1);
            Logment.self.setConsumeLog(log29);
            #endregion
            // The cost is taken by passing its negative to upateGameSaveData.
            Data.self.upateGameSaveData(LuckyData.self.costLuckyDatas[index].costType, -(LuckyData.self.costLuckyDatas[index].costNums));

            #region 日志埋点
            PageLog log = new PageLog(PageEnum.Page_Btn, index==0?"普通寻宝": "神秘夺宝", LogmentPathEnum.Path_LuckyGet);
            Logment.self.setPageGoto(log);
            #endregion
            // Opens the reward panel for this draw type and asks it for findNums draws.
            PanelLuckyGet.OpenPanel(index);
            PanelLuckyGet.self.getTreasureReward(LuckyData.self.costLuckyDatas[index].findNums);
        }
        else
        {
            // When currency is short, a purchase prompt opens for the pack matching the missing
            // currency. Type 0 chooses between two packs depending on AldeniaManager.ShowBigGold.
            int sdkID;
            if((int)LuckyData.self.costLuckyDatas[index].costType != 0)
            {
                sdkID = 13;
            }
            else
            {
                sdkID = AldeniaManager.self.ShowBigGold ? 18 : 11;
            }
            // The confirm callback buys the same sdkID that was chosen above; the cancel callback
            // does nothing.
            PanelRMBTips.OpenPanel(sdkID,
                (LogmentItemEnum)(29 + index),
                () =>
                {
                    PaymentData.self.BuyPaymentItem(sdkID);
                },
                ()=> { });
        }
    }
  
    /// <summary>
    /// Returns true once the cap is reached; with no cap (LimitLuckNum &lt;= 0) it never blocks.
    /// With a cap of 3, counts 0 to 2 pass and 3 or more block.
    /// </summary>
    public static bool CheckNomalLuckLimitNum()
    {
        if (InitSet.self.LimitLuckNum <= 0)
            return false;
        if (curNomalLuckLimitNum < InitSet.self.LimitLuckNum)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Any index other than 0 counts toward the special draw. Each increment is written to
    /// PlayerPrefs at once, so it survives a restart on the same day.
    /// </summary>
    public static void AddLuckLimitNum(int index)
    {
        if (index == 0)
        {
            curNomalLuckLimitNum++;
            PlayerPrefs.SetInt("curNomalLuckLimitNum", curNomalLuckLimitNum);
        }
        else
        {
            curSpeicalLuckLimitNum++;
            PlayerPrefs.SetInt("curSpeicalLuckLimitNum", curSpeicalLuckLimitNum);
        }
    }

    /// <summary>
    /// Resets when the stored day-of-year differs from today's. For example, a stored 45 with today
    /// at 46 gives a count of 0 and stores 46. A missing key reads as 0, which never equals a
    /// DayOfYear (1 to 366), so the first use also resets.
    /// </summary>
    static void GetNomalLuckLimitNum()
    {
        beNewDay = false;
        curNomalLuckLimitNum = PlayerPrefs.GetInt("curNomalLuckLimitNum", 0);
        lastNomalLuckDayTm = PlayerPrefs.GetFloat("lastNomalLuckDayTm", 0f);
        if (lastNomalLuckDayTm != DateTime.Now.DayOfYear)
        {
            curNomalLuckLimitNum = 0;
            lastNomalLuckDayTm = DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("curNomalLuckLimitNum", curNomalLuckLimitNum);
            PlayerPrefs.SetFloat("lastNomalLuckDayTm", lastNomalLuckDayTm);
            beNewDay = true;
        }
    }

    public static bool CheckSpeicalLuckLimitNum()
    {
        if (InitSet.self.LimitLuckNum <= 0)
            return false;
        if (curSpeicalLuckLimitNum < InitSet.self.LimitLuckNum)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Does not compare its own stored day; it resets only when GetNomalLuckLimitNum has just
    /// flagged a new day, and then stores today as its day.
    /// </summary>
    static void GetSpeicalLuckLimitNum()
    {

        curSpeicalLuckLimitNum = PlayerPrefs.GetInt("curSpeicalLuckLimitNum", 0);
        lastSpeicalLuckDayTm = PlayerPrefs.GetFloat("lastSpeicalLuckDayTm", 0f);
        if (beNewDay)
        {
            curSpeicalLuckLimitNum = 0;
            lastSpeicalLuckDayTm = DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt("curSpeicalLuckLimitNum", curSpeicalLuckLimitNum);
            PlayerPrefs.SetFloat("lastSpeicalLuckDayTm", lastSpeicalLuckDayTm);
        }
    }
}
