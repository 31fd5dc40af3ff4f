/*
 * Shows the failure screen after a lost level. Opening it restores any trial tank or follower
 * selection, pauses play, shows the promoted role and the level targets, logs the run and passes
 * -2 to several teach counters. While the panel is enabled the speak volume is muted if all sound
 * is on. There is no timed reveal and no canClick check, so the buttons respond at once. Leaving
 * loads the "Clear" scene, then hides this panel and opens tank selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 游戏失败界面
/// </summary>
public class PanelGameFail : PanelBase
{

    const string panelName = "PanelFail";
    /// <summary>
    /// Cleared in OnDestroy, so the next OpenPanel loads the panel again.
    /// </summary>
    public static PanelGameFail self;

    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;
    public SettleTarget settleTarget;
    public ShowTanks showTanks;
    public ShowPlanes showPlanes;

    public Button btnUnLock;
    public Button btnUpLV;
    public Button btnRepair;
    public Button btnNext;
    public Button btnVip;

    RoleType roleType;
    int roleI;

    /// <summary>
    /// Only true when the instance exists and its own GameObject is active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
            return false;
        return true;
    }
    public static void OpenPanel()
    {
        if (self == null)
        {
            // The panel is loaded on first use only, and the cached instance is reused after that.
            Transform LoadP = UiMgr.self.GetPanel(panelName);
            self = LoadP.GetComponent<PanelGameFail>();
        }
        self.openPanel();
    }

    //按钮初始化
    void Awake()
    {
        // Registers all five buttons with PanelBase's click routing, which leads to OnButtonClick.
        AddEventListener(new GameObject[] { btnUnLock.gameObject,
                                            btnUpLV.gameObject,
                                            btnRepair.gameObject,
                                            btnNext.gameObject,
                                            btnVip.gameObject});
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        self = null;
    }
    /// <summary>
    /// Only changes the speak volume when all sound is on; OnDisable restores it to 1 under the
    /// same check.
    /// </summary>
    void OnEnable()
    {
        if (SoundEffectMgr.self.beAllSoundPlay)
            SoundEffectMgr.self.SetSpeakAudioVolume(0);
    }
    void OnDisable()
    {
        if (SoundEffectMgr.self.beAllSoundPlay)
            SoundEffectMgr.self.SetSpeakAudioVolume(1);
    }

    #region public
    /// <summary>
    /// Trial selections are restored first, so a max-level fallback in showSettlePushPay reads the
    /// restored curPlayerI or curFollowCI.
    /// </summary>
    public void openPanel()
    {
        // A tryLast index of -1 means no trial is pending. If it differs from the current index,
        // the saved choice is put back and the marker is reset to -1; if they are equal, the
        // marker is left unchanged.
        if (Data.self.tryLastPlayerI != -1 && Data.self.tryLastPlayerI != Data.self.curPlayerI)
        {
            Data.self.curPlayerI = Data.self.tryLastPlayerI;
            Data.self.tryLastPlayerI = -1;
        }
        if (Data.self.tryLastFollowCI != -1 && Data.self.tryLastFollowCI != Data.self.curFollowCI)
        {
            Data.self.curFollowCI = Data.self.tryLastFollowCI;
            Data.self.tryLastFollowCI = -1;
        }
        // The pause is set here rather than in OnEnable; exitPanel lifts it.
        TimeScale.SetPause(true);
        GamePanel.self.SetJoySticMove();
        gameObject.SetActive(true);
        ChapterMgr.self.GameStart = false;
        showDetials();
        Data.self.UpdateGamePlayRoleHp();

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Fail);
        // Same log shape as the success panel, but with zeros where that panel passes 1, the star
        // count and the reward amount.
        DeathLog deathLog = new DeathLog(0, Data.self.curReviveNum, "0_0", 0, 0, 0, (int)Data.self.passGameUseTime);
        Logment.self.setDeathLog(deathLog);

        ShowPushGift();
        //第一章教学次数
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Move, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Attack, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Word1, -2);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_SaveAnimal1, -2);
        //飞机教学
        if (Data.self.selectChapterI == 4)
        {
            TeachMgr.self.setTeachTimes(TeachEnum.Teach_FlyModelMove, -2);
            TeachMgr.self.setTeachTimes(TeachEnum.Teach_FlyMoveWord, -2);
        }
    }

    /// <summary>
    /// Hides the panel and lifts the pause that openPanel set.
    /// </summary>
    public void exitPanel()
    {
        gameObject.SetActive(false);
        TimeScale.SetPause(false);
    }
    void ShowPushGift()
    {
        if (ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_Settle))
        {

        }
    }

    /// <summary>
    /// Picks the promoted role from selectChapterI and shows it, then shows the targets with both
    /// flags false.
    /// </summary>
    public void showDetials()
    {
        Role role = Data.self.getSettlePushRole(Data.self.selectChapterI);
        roleType = role.roleType;
        roleI = role.roleI;
        showSettlePushPay();
        settleTarget.showSettleTarget(false, false);
    }


    #endregion --------------------------
    #region OnClick
    /// <summary>
    /// btnNext is routed to BtnBack, so both lead to tank selection.
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnNext.gameObject)
        {
            BtnBack();
        }
        else if (go == btnUnLock.gameObject)
        {
            settleBtnContrl.BtnUnLock();
        }
        else if (go == btnUpLV.gameObject)
        {
            settleBtnContrl.BtnUpdateLv();
        }
        else if (go == btnRepair.gameObject)
        {
            settleBtnContrl.BtnRepair();
        }
        else if (go == btnVip.gameObject)
        {
            BtnVip();
        }
    }

    public override void BtnBack()
    {
        PageLog pageLog = new PageLog(PageEnum.Page_Btn, "返回", LogmentPathEnum.Path_SelectTank);
        Logment.self.setPageGoto(pageLog);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter());
    }

    /// <summary>
    /// Logs the button and opens the VIP panel on top; this panel stays open.
    /// </summary>
    public void BtnVip()
    {
        PageLog pageLog = new PageLog(PageEnum.Page_Btn, "VIP", LogmentPathEnum.Path_Vip);
        Logment.self.setPageGoto(pageLog);
        PanelVip.OpenPanel(false);
    }

    /// <summary>
    /// Stops looping audio before hiding the pools and leaves endlessMode as it is. exitPanel only
    /// runs once the "Clear" scene has loaded.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        SoundEffectMgr.self.SetLoopAudioStop();

        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        var LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;

        exitPanel();
        PanelSelectTank.OpenPanel(false, false, false);
    }

    /// <summary>
    /// Same max-level fallback as the success panel, but settleBtnContrl gets false as its third
    /// argument.
    /// </summary>
    public void showSettlePushPay()
    {
        if (roleType == RoleType.T_Tank)
        {
            if (Data.self._savePlayers[roleI].level >= RoleCostData.self.MaxLevel)
            {
                roleI = Data.self.curPlayerI;
            }
            showTanks.gameObject.SetActive(true);
            showPlanes.gameObject.SetActive(false);
            showTanks.showTanks(roleI);
        }
        else
        {
            if (Data.self._saveFollowC[roleI].level >= RoleCostData.self.MaxLevel)
            {
                roleI = Data.self.curFollowCI;
            }
            showTanks.gameObject.SetActive(false);
            showPlanes.gameObject.SetActive(true);
            showPlanes.showPlanes(roleI);
        }

        sortCompent.showSort(roleType, roleI);
        settleBtnContrl.showSettleBtn(roleType, roleI, false);
    }
    #endregion
}
