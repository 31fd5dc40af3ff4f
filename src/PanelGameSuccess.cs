/*
 * Shows the level-won screen. openPanel restores trial selections, writes the win into saved
 * progress and stars, hides every section and logs the run. On the panel's next Update, a
 * coroutine reveals the title, stars, targets, rewards, buttons and promoted role over about 3.1
 * s. Clicks stay blocked by canClick until that reveal ends. Next leads through the "Clear" scene
 * to tank selection, and VIP opens the VIP panel on top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Common;

/// <summary>
/// 游戏成功界面
/// </summary>
public class PanelGameSuccess : PanelBase
{

    const string panelName = "PanelSuccess";
    /// <summary>
    /// Cleared in OnDestroy, so the next OpenPanel loads the panel again.
    /// </summary>
    public static PanelGameSuccess self;

    public Transform titleTF;
    public SettleStars settleStars;
    public Transform panel_bgTF;
    public SettleTarget settleTarget;
    public SettleReward settleReward;
    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;
    public Transform roleShowTF;
    public ShowTanks showTanks;
    public ShowPlanes showPlanes;
    public Transform btnNextTF;
    public Transform btnVipTF;
    public Transform partilceTF;
    public Transform nextLevelTF;
    public Transform passLevelTF;

    //Button
    public Button btnUnLock;
    public Button btnUpLV;
    public Button btnRepair;
    public Button btnVip;
    public Button btnNext;


    [System.NonSerialized]
    public bool beInAniOver;

    /// <summary>
    /// Set by initPanelAni and consumed by Update, which clears it and starts the reveal only once.
    /// </summary>
    [System.NonSerialized]
    public bool bePanelAni;

    /// <summary>
    /// Set true at the end of showPanelAni, at the same moment clicks are allowed.
    /// </summary>
    [System.NonSerialized]
    public bool bePanelAniOver;

    RoleType roleType;
    int roleI;
    /// <summary>
    /// Stars earned this run, computed by updateGameData and used by the star row and the log.
    /// </summary>
    int levelTargetStars = 0;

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
            self = LoadP.GetComponent<PanelGameSuccess>();
        }
        self.openPanel();
        // Runs after openPanel has already recorded the win and saved.
        StoryDialogMgr.self.SetShowDialogFlag(Data.self.selectChapterI);
    }

    void Awake()
    {
        AddEventListener(new GameObject[]
        {
            btnUpLV.gameObject, btnUnLock.gameObject, btnRepair.gameObject, btnVip.gameObject, btnNext.gameObject
        });

        SetControlPhoneBack();
    }
    void OnEnable()
    {
        TimeScale.SetPause(true);
    }

    void OnDisable()
    {

        TimeScale.SetPause(false);
    }
    void OnDestroy()
    {
        self = null;
    }
    void Update()
    {
        // The flag is cleared before the coroutine starts, so the reveal runs once for each
        // openPanel.
        if (bePanelAni)
        {
            bePanelAni = false;
            StartCoroutine(showPanelAni());
        }
    }
    #region public
    /// <summary>
    /// 开始游戏界面动画
    /// </summary>
    public void openPanel()
    {
        // Order matters here. Trial selections are restored before updateGameData calls
        // SetSaveData, and updateGameData fills levelTargetStars and the reward list before the
        // log reads them.
        GamePanel.self.SetJoySticMove();
        gameObject.SetActive(true);
        Data.self.UpdateGamePlayRoleHp();

        //把试玩的车给替换了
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
        updateGameData();

        //动画
        initPanelAni();

        // Reads the first reward's amount, which settleReward.GetRewardData has just filled.
        DeathLog deathLog = new DeathLog(0, Data.self.curReviveNum, "0_0", 1, levelTargetStars,
            settleReward.gameItems[0].itemNum, (int)Data.self.passGameUseTime);
        Logment.self.setDeathLog(deathLog);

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
    /// Calls updateEnargy(1) and loads the rewards, then advances progress and keeps the best star
    /// count before saving once. Progress only moves when the cleared chapter comes right after the
    /// last passed one. For example, savePassChapterI 2 with selectChapterI 3 gives 3, while
    /// replaying chapter 1 leaves it at 2.
    /// </summary>
    void updateGameData()
    {
        EnargyMgr.self.updateEnargy(1);
        settleReward.GetRewardData();

        if (Data.self.selectChapterI == Data.self.savePassChapterI + 1)
        {
            Data.self.savePassChapterI++;

            // Caps progress at ChapterMaxNum - 2. With 10 chapters, clearing index 9 from 8 would
            // give 9, and since 9 + 2 > 10 it is set back to 8.
            if (Data.self.savePassChapterI + 2 > Data.self.ChapterMaxNum)
            {
                Data.self.savePassChapterI = Data.self.ChapterMaxNum - 2;
            }

        }
        // Stars are only ever raised: a 2-star replay of a 3-star chapter keeps 3.
        levelTargetStars = settleTarget.getSettleTarget(true);
        if (levelTargetStars > Data.self.chapterStars[Data.self.selectChapterI])
        {
            Data.self.chapterStars[Data.self.selectChapterI] = levelTargetStars;
        }
        Data.self.SetSaveData();
    }
    void initPanelAni()
    {
        titleTF.gameObject.SetActive(false);
        settleStars.gameObject.SetActive(false);
        panel_bgTF.gameObject.SetActive(false);
        settleTarget.gameObject.SetActive(false);
        settleReward.gameObject.SetActive(false);
        sortCompent.gameObject.SetActive(false);
        settleBtnContrl.gameObject.SetActive(false);
        roleShowTF.gameObject.SetActive(false);
        btnNextTF.gameObject.SetActive(false);
        btnVipTF.gameObject.SetActive(false);
        partilceTF.gameObject.SetActive(false);

        // Arms Update to start the reveal; clicks stay off until it ends.
        bePanelAni = true;
        bePanelAniOver = false;
        canClick = false;

        // The last chapter (index ChapterMaxNum - 1) is the final level, so the "passed" marker
        // replaces the next-level marker.
        if (Data.self.selectChapterI + 1 == Data.self.ChapterMaxNum)
        {
            passLevelTF.gameObject.SetActive(true);
            nextLevelTF.gameObject.SetActive(false);
        }
        else
        {
            passLevelTF.gameObject.SetActive(false);
            nextLevelTF.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Timeline: the title shows at once, stars after 0.2 s, background and targets after 1.5 s
    /// more, rewards after 0.3 s, Next and VIP after 0.8 s, then the role showcase after a final
    /// 0.3 s.
    /// </summary>
    IEnumerator showPanelAni()
    {
        titleTF.gameObject.SetActive(true);

        yield return StartCoroutine(Data.self.GameDelayTime(0.2f));
        settleStars.gameObject.SetActive(true);
        settleStars.showStars(levelTargetStars);

        yield return StartCoroutine(Data.self.GameDelayTime(1.5f));
        panel_bgTF.gameObject.SetActive(true);
        settleTarget.gameObject.SetActive(true);
        settleTarget.showSettleTarget(true, false);

        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        settleReward.gameObject.SetActive(true);

        settleReward.showDetials();
        yield return StartCoroutine(Data.self.GameDelayTime(0.8f));
        btnNextTF.gameObject.SetActive(true);
        btnVipTF.gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        sortCompent.gameObject.SetActive(true);
        settleBtnContrl.gameObject.SetActive(true);
        roleShowTF.gameObject.SetActive(true);
        //角色信息
        Role role = Data.self.getSettlePushRole(Data.self.selectChapterI);
        roleType = role.roleType;
        roleI = role.roleI;
        showSettlePushPay();

        partilceTF.gameObject.SetActive(true);
        bePanelAniOver = true;
        canClick = true;

        // Only true when savePassChapterI is 0 and chapter 0 was just played; in that case the
        // teach finger points at the Next button.
        if (Data.self.savePassChapterI + 1 == 1 && Data.self.selectChapterI == 0)
        {
            PanelTeach.self.SetFreeTeach(btnNextTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }

        ShowPushGift();
    }
    #endregion ----------------
    #region OnClick
    /// <summary>
    /// Does nothing until the reveal ends; btnNext is routed to BtnBack.
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        if (!canClick)
            return;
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

    /// <summary>
    /// Calls SetFreeTeach with no target and false, unlike the call that points at the Next button
    /// after the first clear.
    /// </summary>
    public override void BtnBack()
    {
        if (!canClick)
            return;
        PageLog pageLog = new PageLog(PageEnum.Page_Btn, "返回", LogmentPathEnum.Path_SelectTank);
        Logment.self.setPageGoto(pageLog);
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter());
    }

    public void BtnVip()
    {
        PageLog pageLog = new PageLog(PageEnum.Page_Btn, "VIP", LogmentPathEnum.Path_Vip);
        Logment.self.setPageGoto(pageLog);
        PanelVip.OpenPanel(false);
    }

    /// <summary>
    /// Hides this panel only after the "Clear" scene load finishes; the OnDisable that follows
    /// lifts the pause.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetLoopAudioStop();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        var LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;

        gameObject.SetActive(false);
        PanelSelectTank.self.openPanel(false, false, false);
    }

    /// <summary>
    /// If the promoted role is at MaxLevel, roleI becomes the current tank or follower index. That
    /// rewritten index is what sortCompent and settleBtnContrl receive. For example, promoted
    /// follower 2 at max level with curFollowCI 0 shows follower 0.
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
        settleBtnContrl.showSettleBtn(roleType, roleI, true);
    }

    void ShowPushGift()
    {
        if (ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_Settle))
        {

        }
    }
    #endregion
}
