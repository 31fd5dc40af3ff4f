/*
 * Runs the seven-day login reward panel. Weekly progress lives in static fields: the claimed count
 * (0–7), the DayOfYear of the last claim, and whether the first week is done. getSevelLoginData
 * loads these from PlayerPrefs and saveSevenLoginData writes them back. OpenPanel finds the panel
 * through UiMgr on first use. Clicks are ignored until the intro-animation callback has fired and
 * Update has shown the buttons via LoginInAni. A claim through BtnReward grants the reward, saves,
 * and closes the panel through LoginReward's delayed callback; closing may then open a month-card
 * or gift-box panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelSevenLogin : PanelBase {
    //处理连续登录
    const string panelName = "PanelSevenLogin";
    /// <summary>
    /// Set by OpenPanel and cleared in OnDestroy. LoginReward reads rewardDatas through it.
    /// </summary>
    public static PanelSevenLogin self = null;

    public PanelInAni panelInAni;
    [NonSerialized]
    public bool beInAniOver = false;

    [NonSerialized]
    public bool bePanelAni = false;//父类伴随动画是否开启；
    [NonSerialized]
    public bool bePanelAniOver = false;//伴随动画是否结束；

    /// <summary>
    /// 1-based slot for today's reward. It equals the claimed count + 1 when nothing has been
    /// claimed today, and the claimed count once today's reward is taken.
    /// </summary>
    public static int curRewardDayNum;//今日可领的奖励；
    /// <summary>
    /// Rewards claimed this week, 0 to 7; the next claim uses rewardDatas at this index.
    /// </summary>
    public static int saveGetLoginRewardNum;
    /// <summary>
    /// DayOfYear of the last claim, or 0 after a weekly reset. Only equality with today is ever
    /// checked, so missed days do not break the streak.
    /// </summary>
    public static int saveGetLoginRewardDay;
    public static bool beGetFirstSevenDay;

    public LoginInAni loginInAni;
    bool beLoginInAni;

    public Text loginDaysTX;

    public Button btnGet;
    public Button btnVipGet;
    public Button btnBack;

    public LoginReward loginReward;

    public RewardDatas[] rewardDatas;
    /// <summary>
    /// Set when showSevenLogin opens the panel, and consumed by ShowPushPayment on close so the
    /// gift box opens once.
    /// </summary>
    static bool beCloseShowGift;

    [System.Serializable]
    public class RewardDatas {
        public Constant.T_IitemType rewardType;
        public int rewardNums;
    }

    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }
        return true;
    }

    public static void OpenPanel() {
        if (self == null) {
            Transform _panel = UiMgr.self.GetPanel(panelName);
            self = _panel.GetComponent<PanelSevenLogin>();
        }
        self.openPanel();
    }
    public void Awake() {
        AddEventListener(btnGet.gameObject, btnVipGet.gameObject, btnBack.gameObject);
        SetControlPhoneBack();
        // Passing false keeps the panel's local layout values instead of its world position under
        // the canvas.
        transform.SetParent(UiMgr.self.uiCanvas.transform, false);
    }
    private void OnEnable() {
        beInAniOver = false;
        // Reset on every enable and set back to true only by UpdateShowLoginAni. Without
        // panelInAni, beInAniOver is true at once, so buttons appear on the next Update.
        canClick = false;
        if (panelInAni != null) {
            panelInAni.SetInAni(() => {
                beInAniOver = true;
            });
        }
        else {
            beInAniOver = true;
        }
    }
    private void OnDestroy() {
        self = null;
    }
    public void openPanel() {
        gameObject.SetActive(true);
        showLoginReward();
    }
    /// <summary>
    /// Resetting beLoginInAni lets the next opening replay the button animation. The claim frame
    /// and check mark are hidden here because LoginReward does not reset them itself.
    /// </summary>
    public void exitPanel() {
        gameObject.SetActive(false);
        loginInAni.hideTransform();
        beInAniOver = false;
        beLoginInAni = false;
        loginReward.selectGetTF.gameObject.SetActive(false);
        loginReward.getGouTF.gameObject.SetActive(false);
        ShowPushPayment();
    }

    void Update() {
        UpdateShowLoginAni();
    }
    void UpdateShowLoginAni() {
        // Runs once per opening; beLoginInAni blocks repeats until exitPanel clears it.
        if (beInAniOver && !beLoginInAni) {
            loginInAni.ShowBtnAni();
            beLoginInAni = true;
            canClick = true;
        }
    }
    void showLoginReward() {
        // Claimed today: shows the count (at least 1) and 7 − count remaining, e.g. count 3 gives
        // 3 and 4. Not yet claimed: shows count + 1 and 6 − count, with 1 used when that would be
        // 0, e.g. count 6 gives 7 and 1.
        if (saveGetLoginRewardDay == DateTime.Now.DayOfYear) {
            loginDaysTX.text = "本周已累计登录<size=22><color=#ffea30>" + (saveGetLoginRewardNum != 0 ? saveGetLoginRewardNum : 1) + "天</color></size>，还有<size=22><color=#ffea30>" + (7 - saveGetLoginRewardNum) + "天</color></size>可以领取大礼哦！";
        }
        else {
            loginDaysTX.text = "本周已累计登录<size=22><color=#ffea30>" + (saveGetLoginRewardNum + 1) + "天</color></size>，还有<size=22><color=#ffea30>" + (7 - saveGetLoginRewardNum - 1 != 0 ? 7 - saveGetLoginRewardNum - 1 : 1) + "天</color></size>可以领取大礼哦！";
        }
        loginReward.showLogin(saveGetLoginRewardNum);
    }

    protected override void OnButtonClick(GameObject go) {
        if (!canClick) {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        }
        if (go == btnGet.gameObject) {
            BtnReward(false);
        }
        if (go == btnVipGet.gameObject) {
            BtnVip();
        }
    }

    public override void BtnBack() {
        exitPanel();
    }

    public void BtnReward(bool bedouble) {

        // Same already-claimed test as LoginInAni. A plain claim returns silently; only the
        // doubled VIP path shows the tip.
        if (saveGetLoginRewardNum >= 7 || (saveGetLoginRewardDay == DateTime.Now.DayOfYear && saveGetLoginRewardNum != 0)) {
            if(bedouble)
                UiMgr.self.panelShowTips.ShowWordTips("您已领取，请明日继续！");
            return;
        }

        // During the first week, the seventh claim (count 6) raises the banshee tank by one level
        // instead of granting rewardDatas[6]. Otherwise the entry at the current count is granted,
        // doubled for VIP, e.g. 100 coins become 200.
        if(!beGetFirstSevenDay && saveGetLoginRewardNum == 6) {
            Data.self.UpRoleLv(RoleType.T_Tank, (int)Constant._TankParm.banshee, 1);
        }
        else {
            addRward(rewardDatas[saveGetLoginRewardNum].rewardType, rewardDatas[saveGetLoginRewardNum].rewardNums * (bedouble ? 2 : 1));
        }

        // Advance the count, stamp today, sync curRewardDayNum, persist through PlayerPrefs and
        // Data, then redraw with the new count.
        saveGetLoginRewardNum++;
        saveGetLoginRewardDay = DateTime.Now.DayOfYear;
        curRewardDayNum = saveGetLoginRewardNum;
        saveSevenLoginData();
        Data.self.SetSaveData();
        showLoginReward();

        if (!bedouble) {
            loginInAni.btnGetAlready.gameObject.SetActive(true);
            loginInAni.btnReward.gameObject.SetActive(false);
        }
        // count − 1 is the slot that was just claimed.
        loginReward.ShowGetReward(() => {
            exitPanel();
        }, saveGetLoginRewardNum - 1);
    }
    void addRward(Constant.T_IitemType rewardType, int num) {
        Data.self.upateGameSaveData(rewardType, num);
    }

    #region 新七日登录

    public static void saveSevenLoginData() {
        PlayerPrefs.SetInt("saveGetLoginRewardNum", saveGetLoginRewardNum);
        PlayerPrefs.SetInt("saveGetLoginRewardDay", saveGetLoginRewardDay);
        // The bool is stored as the string "1" or "0".
        PlayerPrefs.SetString("beGetFirstSevenDay", beGetFirstSevenDay ? "1" : "0");
    }
    public static void getSevelLoginData() {//获取第一周当前登录天数；
        saveGetLoginRewardNum = PlayerPrefs.GetInt("saveGetLoginRewardNum");
        saveGetLoginRewardDay = PlayerPrefs.GetInt("saveGetLoginRewardDay");
        // Any stored value other than "1", including a key never written, reads as false.
        beGetFirstSevenDay = (PlayerPrefs.GetString("beGetFirstSevenDay") == "1" ? 1 : 0) == 0 ? false : true;
        // A completed week resets only on a later day: count and day are zeroed, the first week is
        // marked done, and PanelFlowerExchange's daily flower count is cleared too. On the same
        // day the count stays at 7, so the panel still reports the reward as claimed.
        if (saveGetLoginRewardNum >= 7) {
            if (saveGetLoginRewardDay != DateTime.Now.DayOfYear) {
                saveGetLoginRewardNum = 0;
                saveGetLoginRewardDay = 0;
                beGetFirstSevenDay = true;
                saveSevenLoginData();
                //日历数据初始化；
                PanelFlowerExchange.getFlowerNumInDay = 0;
                PlayerPrefs.SetInt("getFlowerNumInDay", PanelFlowerExchange.getFlowerNumInDay);
            }
        }
        // For example, count 2 last claimed on an earlier day gives 3; claimed today gives 2;
        // right after a reset gives 1.
        if (saveGetLoginRewardDay != DateTime.Now.DayOfYear) {
            curRewardDayNum = saveGetLoginRewardNum + 1;
        }
        else {
            curRewardDayNum = saveGetLoginRewardNum;
        }
    }
    #endregion
    public void BtnVip() {
        // Any of the three VIP flags grants a doubled claim. Otherwise the page jump is logged and
        // the VIP panel opens.
        if (Data.self.saveVip1 || Data.self.saveVip2 || Data.self.saveVip3) {
            BtnReward(true);
            return;
        }
        PageLog pl = new PageLog(PageEnum.Page_Btn, "VIP", LogmentPathEnum.Path_Vip); Logment.self.setPageGoto(pl);
        PanelVip.OpenPanel(false);
    }
    public static bool showSevenLogin() {
        // Returns false when there is nothing left to claim today. Otherwise it arms
        // beCloseShowGift and opens the panel.
        if (saveGetLoginRewardNum >= 7 || (saveGetLoginRewardDay == DateTime.Now.DayOfYear && saveGetLoginRewardNum != 0)) {
            return false;
        }
        beCloseShowGift = true;
        OpenPanel();
        return true;
    }
    public void ShowPushPayment() {
        // Only vip1 and vip2 skip this; vip3 still reaches the offers.
        if (Data.self.saveVip1 || Data.self.saveVip2) {
            return;
        }
        // The month-gift panel takes priority. beCloseShowGift is cleared only in the gift-box
        // branch, so it stays armed while the month panel is shown instead.
        if (PanelBuyMonth.BeShowBuyMonthGift && PanelBuyMonth.beBuyMonthGift && !PanelBuyMonth.hasGetMonthGift) {
            PageLog pl = new PageLog(PageEnum.Page_Change, LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Month), LogmentPathEnum.Path_Month); Logment.self.setPageGoto(pl);
            PanelBuyMonth.OpenPanel(true);
        }
        else if (beCloseShowGift) {
            beCloseShowGift = false;
            ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_LoginClose);
        }
    }
}
