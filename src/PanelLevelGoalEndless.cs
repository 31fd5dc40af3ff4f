/*
 * Pre-level panel for endless mode. It reveals its parts in timed steps against an intro
 * animation, then lets the player start, go back or manage the recommended role. openPanel hides
 * each part, blocks clicks and arms the sequence. Update advances initAniIndex at most one step
 * per frame as the intro's normalized time passes each threshold, and the last step lets clicks
 * through again. Start runs the same repair and energy checks as the normal goal panel, then hands
 * off to the BtnEndless component on the start button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelLevelGoalEndLess : PanelBase
{
    public const string panelName = "PanelEndLessGoal";
    public static PanelLevelGoalEndLess self;

    public GoalPush goalPush;

    public Animator initAni;
    /// <summary>
    /// True while the reveal sequence runs: openPanel sets it and Update clears it.
    /// </summary>
    bool beInitAni;
    public Transform selectRoleTF;
    public float selectRoleAniAppearTM;
    public Transform rolesTF;
    public Transform roleShadowTF;
    /// <summary>
    /// rolesAniAppearTM, roleBuyBtnAniAppearTM and btnStartAniAppearTM are thresholds on layer 0's
    /// normalized time in initAni, where 1.0 is one full play.
    /// </summary>
    public float rolesAniAppearTM;
    public Transform roleBuyBtnTF;
    public float roleBuyBtnAniAppearTM;
    public Transform btnStartTF;
    public Transform btnExitTF;
    public float btnStartAniAppearTM;

    //ui物体
    public GameObject btnEndless;
    public GameObject btnBack;
    public GameObject btnUnLock;
    public GameObject btnUpLv;
    public GameObject btnRepair;

    /// <summary>
    /// Step counter. 0 waits one frame, 1 shows the roles, 2 shows the buy button, 3 shows the
    /// start and exit buttons, and 4 means every step has run.
    /// </summary>
    int initAniIndex;

    public static bool bePanelActive()
    {
        if(self==null|| !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panel_tf = UiMgr.self.GetPanel(panelName);
            // self is assigned only when the lookup finds a transform.
            if (panel_tf)
            {
                self = panel_tf.GetComponent<PanelLevelGoalEndLess>();
            }
        }
        self.openPanel();
    }

    #region override
    void Awake()
    {
        // Only these five objects send clicks to OnButtonClick.
        AddEventListener(btnEndless, btnBack, btnUnLock,btnUpLv,btnRepair);
    }

    void Update()
    {
        if (beInitAni)
        {
            AnimatorStateInfo aniInfo = initAni.GetCurrentAnimatorStateInfo(0);
            switch (initAniIndex)
            {
                // Step 0 only uses up one frame, so the first threshold check comes no earlier
                // than the second Update after opening.
                case 0:
                    initAniIndex++;
                    break;
                case 1:
                    // For example, with rolesAniAppearTM at 0.3, the first frame at or past 30% of
                    // the intro grows the roles from 0.1 to full scale over 0.2 s. The shadow
                    // appears when that growth ends.
                    if (aniInfo.normalizedTime >= rolesAniAppearTM)
                    {
                        goalPush.gameObject.SetActive(true);
                        rolesTF.gameObject.SetActive(true);
                        rolesTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        rolesTF.DOScale(1, 0.2f).OnComplete(delegate ()
                        {
                            roleShadowTF.gameObject.SetActive(true);
                        });
                        initAniIndex++;

                        // Redraws the recommendation now that goalPush is active again.
                        goalPush.showPushDetails();
                    }
                    break;
                case 2:
                    if (aniInfo.normalizedTime >= roleBuyBtnAniAppearTM)
                    {
                        roleBuyBtnTF.gameObject.SetActive(true);
                        roleBuyBtnTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        roleBuyBtnTF.DOScale(1, 0.2f);
                        initAniIndex++;
                    }
                    break;
                case 3:
                    if (aniInfo.normalizedTime >= btnStartAniAppearTM)
                    {
                        btnStartTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        // canClick turns true only when this 0.15 s tween completes, so every
                        // button stays inert until the start button has finished growing.
                        btnStartTF.DOScale(1, 0.15f).OnComplete(delegate ()
                        {
                            // The guide finger appears only when selectChapterI is 6.
                            if (Data.self.selectChapterI + 1 == 7)
                            {
                                PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true,TeachFingerDic.F_RightDown);
                            }
                            canClick = true;
                        });
                        btnStartTF.gameObject.SetActive(true);
                        btnExitTF.gameObject.SetActive(true);
                        initAniIndex++;
                    }
                    break;
            }

            // The sequence stops when the intro finishes and every step has run; steps still
            // pending by then keep running one per frame.
            if (aniInfo.normalizedTime >= 1.0f && initAniIndex > 3)
            {
                beInitAni = false;
            }
        }
    }
    #endregion

    #region 开关界面
    /// <summary>
    /// 开启界面
    /// </summary>
    public void openPanel()
    {
        gameObject.SetActive(true);
        
        showLevelGoal();

        // Blocks OnButtonClick and BtnBack until the step 3 tween completes.
        canClick = false;
        beInitAni = true;
        goalPush.gameObject.SetActive(false);
        rolesTF.gameObject.SetActive(false);
        roleShadowTF.gameObject.SetActive(false);
        roleBuyBtnTF.gameObject.SetActive(false);
        btnStartTF.gameObject.SetActive(false);
        btnExitTF.gameObject.SetActive(false);

        // With beInitAni true, resetting the counter to 0 makes Update replay the reveal from the
        // first step on every open.
        initAniIndex = 0;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void exitPanel()
    {

        gameObject.SetActive(false);
    }
    #endregion

    #region 按钮
    protected override void OnButtonClick(GameObject go)
    {
        if(!canClick)
        {
            return;
        }

        if (go == btnEndless)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            BtnStart(true,true);
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

            if (go == btnBack)
            {
                BtnBack();
            }
            else if (go == btnUnLock)
            {
                goalPush.pushRoleShow.pushBtnContrl.BtnUnLock();
            }
            else if (go == btnRepair)
            {
                goalPush.pushRoleShow.pushBtnContrl.BtnRepair();
            }
            else if (go == btnUpLv)
            {
                goalPush.pushRoleShow.pushBtnContrl.BtnUpLv();
            }
        }
    }

    public override void BtnBack()
    {
        // BtnBack checks canClick again, so a direct call is also ignored during the reveal.
        if (!canClick)
        {
            return;
        }
        exitPanel();
    }

    /// <summary>
    /// Uses the same check order as PanelLevelGoal.BtnStart, but this version handles no item cards
    /// and loads no chapter. On success it calls btnWujin on the BtnEndless component, which must
    /// be on btnStartTF.
    /// </summary>
    public void BtnStart(bool showRepairTank,bool showRepairPlane)
    {
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);
        if (Data.self._savePlayers[Data.self.curPlayerI].Hp <= 0 && showRepairTank)
        {
            PageLog page = new PageLog(PageEnum.Page_Change, LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Repair), LogmentPathEnum.Path_Repair);
            Logment.self.setPageGoto(page);
            PanelGameRepair.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI);
        }
        else if (Data.self._saveFollowC[Data.self.curFollowCI].Hp <= 0 && showRepairPlane)
        {
            PageLog page = new PageLog(PageEnum.Page_Change, LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Repair), LogmentPathEnum.Path_Repair);
            Logment.self.setPageGoto(page);
            PanelGameRepair.OpenPanel(RoleType.T_Plane, Data.self.curFollowCI);
        }
        else if (!EnargyMgr.self.updateEnargy(-1))
        {
            PageLog page = new PageLog(PageEnum.Page_Change, LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_BuyEnergy), LogmentPathEnum.Path_BuyEnergy);
            Logment.self.setPageGoto(page);
            PanelHeartTips.OpenPanel();
        }
        else
        {
            PageLog page = new PageLog(PageEnum.Page_Change, "开始", LogmentPathEnum.Path_GamePanel);
            Logment.self.setPageGoto(page);

            btnStartTF.GetComponent<BtnEndless>().btnWujin();
        }
    }

    #endregion

    #region 其他

    /// <summary>
    /// 显示关卡目标
    /// </summary>
    public void showLevelGoal()
    {
        // Only the role recommendation is shown here; there is no chapter goal or chapter number.
        goalPush.showPushDetails();
    }

    #endregion
}
