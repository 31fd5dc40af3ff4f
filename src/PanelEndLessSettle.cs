/*
 * Shows the endless-mode result screen. Opening it pauses play, logs the run and hides every
 * section, then a timed coroutine reveals the sections one by one while the travelled distance
 * counts up from zero. Update copies the distance field into the number display each frame, so the
 * count-up only has to change that field. canClick stays false until the reveal ends, and both the
 * click dispatcher and the two exit methods check it. Both exits leave endless mode and load the
 * "Clear" scene behind the loading panel, then open chapter selection or tank selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Common;

/// <summary>
/// 结算界面
/// </summary>
public class PanelEndLessSettle : PanelBase
{
    public const string panelName = "PanelEndLessSettle";
    /// <summary>
    /// Instance cached by OpenPanel and read by the static helpers.
    /// </summary>
    public static PanelEndLessSettle self;
    [CNName("距离米")]
    public Transform LabelDistanceTF;
    [CNName("距离")]
    public SpriteNumber endLessDistance;
    /// <summary>
    /// Number of steps in the distance count-up: ShowMoveDistance divides the run distance by this
    /// to get the step size.
    /// </summary>
    [CNName("距离数跳动次数")]
    public float distanceAniTM;
    /// <summary>
    /// Wait before each count-up step, passed to Data.GameDelayTime.
    /// </summary>
    [CNName("距离数跳动间隔")]
    public float distanceAniDelay;

    public Transform panel_bgTF;
    [CNName("目标")]
    public SettleTarget settleTarget;
    [CNName("奖励")]
    public SettleReward settleReward;
    public SortCompent sortCompent;
    public SettleBtnContrl settleBtnContrl;
    public Transform roleShowTF;
    public ShowTanks showTanks;
    public ShowPlanes showPlanes;
    public Transform btnNextTF;
    public Transform nextLevelTF;
    public Transform partilceTF;

    //Button
    public GameObject btnUnLock;
    public GameObject btnUpLV;
    public GameObject btnRepair;
    public GameObject btnNext;
    public GameObject btnBack;

    bool bePanelAni = true;
    RoleType roleType;
    int roleI;
    int levelTargetStars = 0;
    bool bePanelAniOver = false;
    bool distanceAni;
    /// <summary>
    /// Shown distance; DistanceAni raises it step by step and Update writes it to endLessDistance
    /// every frame.
    /// </summary>
    float distance;

    public static bool bePanelActive()
    {
        // Only true when the instance exists and its own GameObject is active (activeSelf, so
        // parents are not checked).
        if (self == null || !self.gameObject.activeSelf)
            return false;
        return true;
    }
    public static void OpenPanel()
    {
        if (self == null)
        {
            // The panel is loaded on first use only; later calls reuse the cached instance.
            Transform LoadP = UiMgr.self.GetPanel(panelName);
            if (LoadP)
            {
                self = LoadP.GetComponent<PanelEndLessSettle>();
            }
        }
        self.openPanel();
    }

    void Awake()
    {
        AddEventListener(new GameObject[] { btnUnLock, btnUpLV, btnRepair, btnNext, btnBack });
    }
    /// <summary>
    /// Runs when openPanel activates the object: it plays the success sound and pauses time, and
    /// OnDisable lifts the pause again.
    /// </summary>
    void OnEnable()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Success);
        TimeScale.SetPause(true);
        distanceAni = false;
    }
    void OnDisable()
    {
        TimeScale.SetPause(false);
    }
    void Update()
    {
        endLessDistance.setNumber(distance);
    }
    /// <summary>
    /// The object has to be active before StartCoroutine, because Unity cannot start a coroutine on
    /// an inactive GameObject.
    /// </summary>
    public void openPanel()
    {
        GamePanel.self.SetJoySticMove();
        gameObject.SetActive(true);
        Data.self.UpdateGamePlayRoleHp();

        initPanelAni();

        // Builds the run log from the revive count, the first entry of endLessRewardItemData and
        // passGameUseTime cast to int, which drops the fraction (12.9 becomes 12). The other
        // arguments are fixed literals.
        DeathLog deathLog = new DeathLog(0, Data.self.curReviveNum, "0_0", 1, 0, Data.self.endLessRewardItemData[0], (int)Data.self.passGameUseTime);
        Logment.self.setDeathLog(deathLog);
        StartCoroutine(showPanelAni());
    }

    /// <summary>
    /// Hides every section and resets the number to 0 so the reveal starts from a blank panel, and
    /// blocks clicks until showPanelAni turns them back on.
    /// </summary>
    void initPanelAni()
    {
        LabelDistanceTF.gameObject.SetActive(false);
        endLessDistance.setNumber(0);
        panel_bgTF.gameObject.SetActive(false);
        settleTarget.gameObject.SetActive(false);
        settleReward.gameObject.SetActive(false);
        sortCompent.gameObject.SetActive(false);
        settleBtnContrl.gameObject.SetActive(false);
        roleShowTF.gameObject.SetActive(false);
        btnNextTF.gameObject.SetActive(false);
        partilceTF.gameObject.SetActive(false);

        bePanelAni = true;
        bePanelAniOver = false;
        canClick = false;
    }

    /// <summary>
    /// Reveal timeline through GameDelayTime: background first, targets after 0.4 s, distance
    /// count-up after 0.3 s more, Next button after 1 s, then the role showcase, buttons and
    /// particles after a further 0.3 s, about 2 s in total.
    /// </summary>
    IEnumerator showPanelAni()
    {
        panel_bgTF.gameObject.SetActive(true);

        yield return StartCoroutine(Data.self.GameDelayTime(0.4f));

        settleTarget.gameObject.SetActive(true);
        settleTarget.showSettleTarget(true, true);

        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        LabelDistanceTF.gameObject.SetActive(true);
        distanceAni = true;
        // The count-up runs in its own coroutine, so the next 1 s wait starts at once and does not
        // wait for the count to finish.
        ShowMoveDistance();

        yield return StartCoroutine(Data.self.GameDelayTime(1f));
        btnNextTF.gameObject.SetActive(true);

        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        sortCompent.gameObject.SetActive(true);
        settleBtnContrl.gameObject.SetActive(true);
        roleShowTF.gameObject.SetActive(true);
        // roleType and roleI must be set here, before showSettlePushPay reads them.
        Role role = Data.self.getSettlePushRole(Data.self.EnterEndLessModelNum);
        roleType = role.roleType;
        roleI = role.roleI;
        showSettlePushPay();

        partilceTF.gameObject.SetActive(true);

        bePanelAniOver = true;
        // Clicks are allowed only now, once every section is visible.
        canClick = true;

        ShowPushGift();
    }

    /// <summary>
    /// Splits the run distance into steps of moveDistance / distanceAniTM, with a minimum of 1. For
    /// example, 250 over 20 steps gives 12.5 per step, but 10 over 20 gives 0.5, which is raised to
    /// 1, so the count takes 10 steps. With a distance of zero or less no count starts and the
    /// display stays at 0.
    /// </summary>
    void ShowMoveDistance()
    {
        distance = 0;
        if (EndLessModeMgr.Instance.moveDistance > 0)
        {
            var add = EndLessModeMgr.Instance.moveDistance / distanceAniTM; ;
            if (add < 1) add = 1;
            StartCoroutine(DistanceAni(add));
        }
    }


    /// <summary>
    /// Each call waits distanceAniDelay, adds one step and plays the score sound, then starts a
    /// fresh copy of itself until the total is reached. For 100 with a step of 30 the display shows
    /// 30, 60 and 90, then 100.
    /// </summary>
    IEnumerator DistanceAni(float addDis)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(distanceAniDelay));
        distance += addDis;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Score);
        if (distance < EndLessModeMgr.Instance.moveDistance)
        {
            StartCoroutine(DistanceAni(addDis));
        }
        else
        {
            // Clamps the overshoot of the last step so the display ends on the exact distance.
            distance = EndLessModeMgr.Instance.moveDistance;
        }
    }

    #region OnClick
    /// <summary>
    /// Does nothing until the reveal ends. Next and Back leave the panel, and the other three
    /// buttons are passed to settleBtnContrl.
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        if (!canClick)
            return;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnNext)
        {
            BtnNext();
        }
        else if (go == btnBack)
        {
            BtnBack();
        }
        else if (go == btnUnLock)
        {
            settleBtnContrl.BtnUnLock();
        }
        else if (go == btnUpLV)
        {
            settleBtnContrl.BtnUpdateLv();
        }
        else if (go == btnRepair)
        {
            settleBtnContrl.BtnRepair();
        }

    }

    /// <summary>
    /// Logs the button, hides the game HUD and returns to chapter selection through
    /// StartGoBackCapter(true).
    /// </summary>
    public void BtnNext()
    {
        if (!canClick)
            return;
        PageLog pageLog = new PageLog(PageEnum.Page_Btn, "再来一次", LogmentPathEnum.Path_EndLessGoal);
        Logment.self.setPageGoto(pageLog);
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter(true));
    }
    /// <summary>
    /// Same exit path as BtnNext, but it ends on tank selection.
    /// </summary>
    public override void BtnBack()
    {
        if (!canClick)
            return;
        PageLog pageLog = new PageLog(PageEnum.Page_Btn, "返回", LogmentPathEnum.Path_SelectTank);
        Logment.self.setPageGoto(pageLog);
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
        GamePanel.self.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter(false));
    }
    public void BtnVip()
    {
        PanelVip.OpenPanel(false);
    }
    /// <summary>
    /// Marks the game over, leaves endless mode, hides both pools and shows the loading panel
    /// before loading "Clear". Only after that load finishes is this panel hidden and the next menu
    /// opened.
    /// </summary>
    IEnumerator StartGoBackCapter(bool next)
    {

        Data.self.isGameOver = true;
        Data.self.endlessMode = false;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        UiMgr.self.panelLoading.openPanel();
        SoundEffectMgr.self.SetLoopAudioStop();
        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Menu);

        var LoadCoroutine = StartCoroutine(UiMgr.self.panelLoading.StartLoadScene("Clear"));
        yield return LoadCoroutine;

        // Deactivating the object runs OnDisable, which lifts the pause set when the panel opened.
        gameObject.SetActive(false);
        if (next)
        {
            PanelSelectChapter.bePushGift = false;
            PanelSelectChapter.OpenPanel(false, true);
        }
        else
        {
            PanelSelectTank.self.openPanel(false, false, false);
        }
    }

    /// <summary>
    /// Shows the promoted role as a tank or a plane. If that role is already at MaxLevel, roleI
    /// falls back to the current tank or follower index before sortCompent and settleBtnContrl use
    /// it. For example, promoted tank 3 at max level with current tank 1 shows tank 1.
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
