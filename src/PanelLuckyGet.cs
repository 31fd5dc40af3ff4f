/*
 * Shows the result screen of a treasure draw and lets the player draw again. OpenPanel fetches and
 * caches the component, and openPanel resets the screen and reads the repeat cost for the chosen
 * mode. getTreasureReward then rolls each reward slot, credits the save data at once and starts a
 * staggered pop-in animation per slot. Only when the last slot's animation ends do the buttons
 * appear and clicks count. BtnAgain checks the daily limit and the player's balance, then charges
 * and redraws the same number of rewards, or opens a payment prompt instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class PanelLuckyGet : PanelBase
{
    private const string panelName = "PanelLuckyGet";
    /// <summary>
    /// Cached instance, filled lazily by OpenPanel and cleared in OnDestroy, so static callers must
    /// check it for null as bePanelActive does.
    /// </summary>
    public static PanelLuckyGet self;
    public Button btnBack;
    public Button btnFindAgain;
    public ShowCostBtn btnAgain;
    //btn显示
    public Transform btnBackTF;
    public Transform btnAgainTF;
    public Text againCostWord; 
    //抽奖效果
    public Transform particle_reward;
    //幸运次数
    public Text limitNum;

    //获得物品
    public Transform[] rewardItems;
    /// <summary>
    /// Parallel to rewardItems: slot i uses rewardItemImg[i] and rewardItemNum[i], so all three
    /// arrays need at least as many entries as the largest draw count.
    /// </summary>
    public Image[] rewardItemImg;
    public Text[] rewardItemNum;

    private int luckGetIndex;//记录寻宝模式 ：0 普通寻宝  1 豪华寻宝
    /// <summary>
    /// Set by getTreasureReward and reused by BtnAgain, so a repeat draw gives as many rewards as
    /// the draw before it.
    /// </summary>
    private int luckGetNums;//记录奖励个数
    Constant.T_IitemType costtype;
    int costNum;
    /// <summary>
    /// Gate for OnButtonClick; false from openPanel until the last reward animation finishes.
    /// </summary>
    private bool canClick;

    /// <summary>
    /// Mirrors a PlayerPrefs flag that getNomalReward reads on each call.
    /// </summary>
    private bool beGetNomalRewardData;

    public PanelLuckyGet()
    {

    }

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Looks the panel up through UiMgr only on first use and caches the component in self.
    /// </summary>
    public static void OpenPanel(int index)
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            self = panelTF.GetComponent<PanelLuckyGet>();
        }
        self.openPanel(index);
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject, btnFindAgain.gameObject);
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        self = null;
    }

    /// <summary>
    /// Leaves canClick false and both buttons hidden; they only come back through
    /// getTreasureReward's animation chain, so a caller must start a draw after opening.
    /// </summary>
    public void openPanel(int index)
    {
        luckGetIndex = index;
        canClick = false;
        gameObject.SetActive(true);
        btnBackTF.gameObject.SetActive(false);
        btnAgainTF.gameObject.SetActive(false);

        //btn再抽一次
        costtype = LuckyData.self.costLuckyDatas[luckGetIndex].costType;
        costNum = LuckyData.self.costLuckyDatas[luckGetIndex].costNums;
        btnAgain.setShowBtn(costtype, costNum);

        particle_reward.gameObject.SetActive(false);
        // Label is the amount followed by the currency name, e.g. 100 plus the coin text.
        againCostWord.text = costNum.ToString() + Constant.self.getObjStr(costtype);
        updateLuckyLimitNum();
    }

    public void exitPanel()
    {
        this.gameObject.SetActive(false);
    }

    #region 初始化界面

    //显示幸运大转盘剩余次数
    void updateLuckyLimitNum()
    {
        // A limit of zero or less hides the counter. Otherwise remaining = limit - used, e.g.
        // limit 5 with 2 used shows 3.
        if (InitSet.self.LimitLuckNum > 0)
        {
            if (luckGetIndex == 0)
            {
                if (PanelLucky.CheckNomalLuckLimitNum())
                {
                    limitNum.text = "今日普通寻宝次数已达上限";
                }
                else
                {
                    limitNum.text = "今日还可普通寻宝" + (InitSet.self.LimitLuckNum - PanelLucky.curNomalLuckLimitNum) + "次";
                }
            }
            else
            {
                if (PanelLucky.CheckSpeicalLuckLimitNum())
                {
                    limitNum.text = "今日神秘夺宝次数已达上限";
                }
                else
                {
                    limitNum.text = "今日还可神秘夺宝" + (InitSet.self.LimitLuckNum - PanelLucky.curSpeicalLuckLimitNum) + "次";
                }
            }
            limitNum.gameObject.SetActive(true);
        }
        else
        {
            limitNum.gameObject.SetActive(false);
        }
    }

    #endregion

    #region 按键处理

    protected override void OnButtonClick(GameObject go)
    {
        // Ignores clicks while rewards are still animating.
        if (!canClick)
        {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnFindAgain.gameObject)
        {
            BtnAgain();
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnAgain()
    {
        // Mode 0 and mode 1 each have their own daily counter; any other index skips the limit
        // check.
        if (luckGetIndex == 0)
        {
            //普通寻宝次数达到上限
            if (PanelLucky.CheckNomalLuckLimitNum())
            {
                UiMgr.self.panelShowTips.ShowWordTips("今日普通寻宝次数已达上限");
                return;
            }
        }
        else if (luckGetIndex == 1)
        {
            //豪华寻宝次数达到上限
            if (PanelLucky.CheckSpeicalLuckLimitNum())
            {
                UiMgr.self.panelShowTips.ShowWordTips("今日神秘夺宝次数已达上限");
                return;
            }
        }
        if (Data.self.costMenoyEnough(costtype, costNum))
        {
            // The order is: count the use, refresh this panel's and PanelLucky's counters, log,
            // deduct (the negative amount), and only then draw.
            PanelLucky.AddLuckLimitNum(luckGetIndex);
            updateLuckyLimitNum();
            PanelLucky.self.updateLimitNum();

            // The log item is picked by offsetting from Item_Lucky1 with the mode index, so
            // mode 0 and 1 must map to adjacent enum values.
            ConsumeLog consumeLog1 = new ConsumeLog((LogmentItemEnum)(LogmentItemEnum.Item_Lucky1 + luckGetIndex), (CostTypeEnum)(costtype == Constant.T_IitemType.Coins ? 2 : 1), costNum, ItemTypeEnum.Item_Buy, 1);
            Logment.self.setConsumeLog(consumeLog1);
            Data.self.upateGameSaveData(costtype, -costNum);
            getTreasureReward(luckGetNums);
        }
        else
        {
            //计费
            int sdkID = (costtype != Constant.T_IitemType.Coins ? 13 : (AldeniaManager.self.ShowBigGold ? 18 : 11));
            PanelRMBTips.OpenPanel(sdkID, (LogmentItemEnum)(LogmentItemEnum.Item_Lucky1 + luckGetIndex), delegate()
            {
                PaymentData.self.BuyPaymentItem(sdkID);
            }, delegate()
            {
            });
        }
    }
    #endregion
    #region 获得次数

    //获得寻宝奖励
    public void getTreasureReward(int getNum)
    {
        if (!particle_reward.gameObject.activeSelf)
        {
            particle_reward.gameObject.SetActive(true);
        }
        // Blocks clicks again until the new animations end, even when called from BtnAgain.
        canClick = false;
        luckGetNums = getNum;
        hideRewardItems();       
        if (luckGetNums == 1)
        {
            int _randomR = getNomalReward();
            rewardItemImg[0].sprite = Constant.getItemImg(LuckyData.self.nomalRewardDatas[_randomR].rewardType);
            rewardItemNum[0].text = "X" + LuckyData.self.nomalRewardDatas[_randomR].rewardNums.ToString();
            rewardItems[0].gameObject.SetActive(true);
            // The reward is written to save data right away, before its animation plays.
            Data.self.upateGameSaveData(LuckyData.self.nomalRewardDatas[_randomR].rewardType, LuckyData.self.nomalRewardDatas[_randomR].rewardNums);
            StartCoroutine(showRewardItems(rewardItems[0], 0, 0));
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to
            // rewardItems.Length - 2. The fixed reward goes to that slot only if the loop below
            // reaches it, i.e. when the draw count is greater than the index.
            int _randomNomalIndex = UnityEngine.Random.Range(0, rewardItems.Length - 1);
            float _delay = 0;
            for (int i = 0; i < luckGetNums; i++)
            {
                if (i == _randomNomalIndex)
                {
                    // The roll is 1..99: 51..99 (49 values) picks fixed reward 0, and 1..50 (50
                    // values) picks fixed reward 1.
                    int _index = UnityEngine.Random.Range(1, 100) > 50 ? 0 : 1;
                    rewardItemImg[i].sprite = Constant.getItemImg(LuckyData.self.fixRewardDatas[_index].rewardType);
                    rewardItemNum[i].text = "X" + LuckyData.self.fixRewardDatas[_index].rewardNums.ToString();
                    rewardItems[i].gameObject.SetActive(true);
                    Data.self.upateGameSaveData(LuckyData.self.fixRewardDatas[_index].rewardType, LuckyData.self.fixRewardDatas[_index].rewardNums);
                }
                else
                {
                    int _randomS = getSpecialReward();
                    rewardItemImg[i].sprite = Constant.getItemImg(LuckyData.self.specialRewardDatas[_randomS].rewardType);
                    rewardItemNum[i].text = "X" + LuckyData.self.specialRewardDatas[_randomS].rewardNums.ToString();
                    rewardItems[i].gameObject.SetActive(true);
                    Data.self.upateGameSaveData(LuckyData.self.specialRewardDatas[_randomS].rewardType, LuckyData.self.specialRewardDatas[_randomS].rewardNums);
                }
                StartCoroutine(showRewardItems(rewardItems[i], i, _delay));
                // Slots appear 0.3 s apart, e.g. the third slot waits 0.6 s, so the last slot's
                // animation also ends last.
                _delay += 0.3f;
            }
        }
        //同步隐藏选关界面的每日宝箱
        if (PanelSelectPlane.bePanelActive())
        {
            PanelSelectPlane.self.planeBtnContrl.showBtn(false);
        }
        // Unlike the plane check above, this dereferences PanelSelectTank.self directly, so that
        // instance must exist.
        if (PanelSelectTank.self.gameObject.activeSelf)
        {
            PanelSelectTank.self.tanksBtnContrl.showBtn(false);
        }
    }

    /// <summary>
    /// Shrinks the item to near zero and hides its "huode" child. After the delay it shows the
    /// child and bounces the scale 1.2, 0.9, 1.05, 1 over 0.4 s in total.
    /// </summary>
    IEnumerator showRewardItems(Transform item, int index, float delay)
    {
        item.gameObject.SetActive(true);
        item.FindChild("huode").gameObject.SetActive(false);
        item.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        yield return new WaitForSeconds(delay);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Luckey_Get);
        item.FindChild("huode").gameObject.SetActive(true);
        item.DOScale(1.2f, 0.2f).OnComplete(delegate()
        {
            item.DOScale(0.9f, 0.1f).OnComplete(delegate()
            {
                item.DOScale(1.05f, 0.05f).OnComplete(delegate()
                {
                    item.DOScale(1f, 0.05f).OnComplete(() =>
                    {
                        // Only the final slot re-enables input, which depends on later slots
                        // having equal or longer delays.
                        if (index == luckGetNums - 1)
                        {
                            canClick = true;
                            showPanelButton();
                        }
                    });
                });
            });
        });
    }

    void showPanelButton()
    {
        if (!btnBackTF.gameObject.activeSelf)
        {
            btnBackTF.gameObject.SetActive(true);
        }
        StartCoroutine(showAgain());
    }

    IEnumerator showAgain()
    {
        // Staggers the again button 0.2 s after the back button.
        yield return new WaitForSeconds(0.2f);
        if (!btnAgainTF.gameObject.activeSelf)
        {
            btnAgainTF.gameObject.SetActive(true);
        }
    }

    //普通寻宝和限时寻宝
    public int getNomalReward()
    {
        // The very first normal draw saved on this device always yields entry 0. After that the
        // flag is "1" and draws are weighted.
        beGetNomalRewardData = PlayerPrefs.GetString("beGetNomalRewardData", "0") == "1" ? true : false;
        if (!beGetNomalRewardData)
        {
            beGetNomalRewardData = true;
            PlayerPrefs.SetString("beGetNomalRewardData", !beGetNomalRewardData ? "0" : "1");
            return 0;
        }
        else
        {
            // The roll runs from 1 to sum-1 because the upper bound is exclusive, so entry 0 can
            // still be hit only if its percent exceeds 1.
            int _random = UnityEngine.Random.Range(1, getPercentDataSum(LuckyData.self.nomalRewardDatas));
            return getRewardIndex(LuckyData.self.nomalRewardDatas, _random);
        }
    }

    //豪华寻宝和神秘夺宝
    public int getSpecialReward()
    {
        // The roll runs from 0 to sum-1, so every entry with a positive percent can be chosen in
        // proportion to its weight.
        int _random = UnityEngine.Random.Range(0, getPercentDataSum(LuckyData.self.specialRewardDatas));
        return getRewardIndex(LuckyData.self.specialRewardDatas, _random);
    }

    int getPercentDataSum(List<RewardDatas> rewardDatas)
    {
        int _sum = 0;
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            _sum += rewardDatas[i].percent;
        }
        return _sum;
    }

    /// <summary>
    /// Returns the first entry whose running sum exceeds the roll. With percents 50, 30, 20 and a
    /// roll of 60: after entry 0 the sum is 50 (no match), after entry 1 it is 80 (match), so the
    /// result is 1. If nothing exceeds the roll, the result is 0.
    /// </summary>
    int getRewardIndex(List<RewardDatas> rewardDatas, int percent)
    {
        int _defaultIndex = 0;
        int _sum = 0;
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            _sum += rewardDatas[i].percent;
            if (percent < _sum)
            {
                return i;
            }
        }
        return _defaultIndex;
    }

    void hideRewardItems()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
        }
    }

    #endregion
}
