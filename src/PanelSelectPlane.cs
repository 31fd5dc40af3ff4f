/*
 * Runs the plane selection screen over the shared carport scene. Opening may first pick the shown
 * plane: either a pushed plane at level 0 or, when flagged, the best plane. It then activates the
 * panel, makes sure the carport is visible, and swaps the model at once or after a quick camera
 * move. The index lives in Data.self.curFollowCI and is saved on every change. Left, right and
 * swipes cycle it with a slide while canClick blocks input. Start and back lead to the game load,
 * chapter or tank screens, depending on showSelectChapter.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <para>选择飞机界面</para>
/// <para>Date：2019/2/22</para>
/// <para>Time：12:15</para>
/// </summary>
public class PanelSelectPlane : PanelBase
{
    private const string panelName = "PanelSelectPlane";

    public static PanelSelectPlane self;

    public Transform btnStartTF;

    public SpriteNumber powerNums;
    public SortCompent sortCompent;
    public SelectPoint selectPoints;
    public PlaneBtnContrl planeBtnContrl;
    public SlideEventTrigger slideEventTrigger;

    public Button btnBack;

    public Button btnStart;

    public Button btnLeft;

    public Button btnRight;

    public Button btnFindTreasure;

    public Button btnVip;

    public Button btnUnLock,
        btnRepair,
        btnUpgrade,
        btnMonth,
        btnMaxLevel;

    /// <summary>
    /// True when reached from chapter selection; it decides where back and start lead and whether
    /// those presses are logged.
    /// </summary>
    public bool showSelectChapter;
    /// <summary>
    /// Index of the last plane chosen by the push rule in openPanel; while that plane is shown,
    /// showDetials points the teaching finger at the unlock button.
    /// </summary>
    private int pushRoleI;

    /// <summary>
    /// The original start button scale, captured in Awake, so each OnEnable scales from it rather
    /// than from an already shrunk value.
    /// </summary>
    private Vector3 initStartScale;

    public static bool bePanelActive()
    {
        if (self == null)
        {
            return false;
        }
        if (!self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(bool showSelectChapter, bool showproperty, bool bebacktank)
    {
        if (self == null)
        {
            var panelTF = UiMgr.self.GetPanel(panelName);
            self = panelTF.GetComponent<PanelSelectPlane>();
        }

        self.openPanel(showSelectChapter, showproperty, bebacktank);
    }

    void Awake()
    {
        slideEventTrigger.setMoveAction(BtnLeft,BtnRight,BtnClickRole);

        initStartScale = btnStartTF.localScale;

        AddEventListener(btnBack.gameObject, btnStart.gameObject, btnLeft.gameObject, btnRight.gameObject,
            btnFindTreasure.gameObject, btnVip.gameObject,
            btnUnLock.gameObject,
            btnRepair.gameObject,
            btnUpgrade.gameObject,
            btnMonth.gameObject,
            btnMaxLevel.gameObject);

        SetControlPhoneBack();
    }
    void OnEnable()
    {
        float scale = Tool.GetScreen();
        // When Tool.GetScreen() is below 1.68, the start button is drawn at 80% of its original
        // scale.
        if (scale < 1.68)
        {
            btnStartTF.localScale = initStartScale * 0.8f;
        }
        else
        {
            btnStartTF.localScale = initStartScale;
        }

        // The month gift button follows PanelBuyMonth.BeShowBuyMonthGift each time the panel is
        // enabled.
        if (!PanelBuyMonth.BeShowBuyMonthGift)
        {
            btnMonth.gameObject.SetActive(false);
        }
        else
        {
            btnMonth.gameObject.SetActive(true);
        }

        if (btnFindTreasure && InitSet.self.BeDisappearLottery)
        {
            btnFindTreasure.gameObject.SetActive(false);
        }
        else if (btnFindTreasure)
        {
            btnFindTreasure.gameObject.SetActive(true);
        }
    }
    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool showSelectChapter, bool showproperty,bool bebacktank)
    {
        if (!showproperty)
        {
            // GetPushRole gives -1 or a number one above the plane index, so roleI - 1 indexes
            // _saveFollowC. Example: roleI 3 at level 0 selects index 2 and records it in
            // pushRoleI.
            int roleI = Constant.self.GetPushRole(RoleType.T_Plane, Data.self.savePassChapterI+2);
            if (roleI != -1 && (int)Data.self._saveFollowC[roleI - 1].level == 0)
            {
                Data.self.curFollowCI = roleI - 1;
                Data.self.SetSaveData();
                pushRoleI = roleI - 1;
            }
            else if(Data.self.beChangeRole2)
            {
                roleI = Data.self.GetBestRole(RoleType.T_Plane);
                Data.self.beChangeRole2 = false;
                Data.self.curFollowCI = roleI;
                Data.self.SetSaveData();
            }
        }

        gameObject.SetActive(true);
        this.showSelectChapter = showSelectChapter;
      
        // Only a hidden carport is activated and given the NOMAL camera setting.
        if (!PanelCarport.self.gameObject.activeSelf)
        {
            PanelCarport.self.gameObject.SetActive(true);

            PanelCarport.self.setCameraMoveChange(CameraMoveType.NOMAL,1, null);
        }

        if (bebacktank)
        {
            // Returning from tank selection: the model swap, re-enabling of clicks and gift push
            // wait for the QUICK camera move to finish. Until then only the widgets are refreshed
            // and canClick stays false.
            PanelCarport.self.setCameraMoveChange(CameraMoveType.QUICK, 0, ()=> {
                PanelCarport.self.planeCarport.ShowChangeRoles(Data.self.curFollowCI);
                canClick = true;
                ShowPushGift();
            });

            showDetials(false);
            canClick = false;
        }
        else
        {
            // showproperty true only refreshes the widgets; false also swaps the carport model to
            // the current index.
            int showDetialsI = showproperty ? 0 : 1;
            showDetials(showDetialsI == 0 ? false : true);

            ShowPushGift();
            canClick = true;
        }
        

        // Runs after showDetials, whose teaching step is skipped when no chapter is passed, so
        // here the finger points at the start button.
        if (Data.self.savePassChapterI + 1 == 0)
        {
            PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    public void showDetials(bool change)
    {
        sortCompent.showSort(RoleType.T_Plane, Data.self.curFollowCI);
        if (change)
        {
            PanelCarport.self.planeCarport.ShowChangeRoles(Data.self.curFollowCI);
        }
        selectPoints.init(Data.self.curFollowCI, Data.MaxFollowC);

        planeBtnContrl.showBtn(false);

        // Once a chapter is passed, the finger marks the unlock button for the pushed plane and is
        // cleared for any other plane.
        if (Data.self.savePassChapterI + 1 > 0)
        {
            if (pushRoleI == Data.self.curFollowCI ) //如果是引导解锁的飞机
            {
                PanelTeach.self.SetFreeTeach(planeBtnContrl.btnUnLockTF.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
            }
            else
            {
                PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
            }
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Ignored during slides and the camera move back from tank selection; start plays the
        // click sound and all other buttons the back sound.
        if (!canClick) { return; }
        if (go == btnStart.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            BtnStart(true);
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

            if (go == btnBack.gameObject)
            {
                BtnBack();
            }
            else if (go == btnLeft.gameObject)
            {
                BtnLeft();
            }
            else if (go == btnRight.gameObject)
            {
                BtnRight();
            }
            else if (go == btnFindTreasure.gameObject) //找宝
            {
                BtnFindTreasure();
            }
            else if (go == btnUnLock.gameObject)
            {
                planeBtnContrl.BtnUnLock();
            }
            else if (go == btnRepair.gameObject)
            {
                planeBtnContrl.BtnRepair();
            }
            else if (go == btnUpgrade.gameObject)
            {
                planeBtnContrl.BtnLoadProperty();
            }
            else if (go == btnVip.gameObject)
            {
                BtnVip();
            }
            else if (go == btnMaxLevel.gameObject)
            {
                planeBtnContrl.BtnMaxLevel();
            }
            else if (go == btnMonth.gameObject)
            {
                PageLog log3 = new PageLog(PageEnum.Page_Btn, "尊贵礼包", LogmentPathEnum.Path_Month);
                Logment.self.setPageGoto(log3);

                PanelBuyMonth.OpenPanel(false);
            }
        }
    }

    //返回
    public override void BtnBack()
    {
        if (!showSelectChapter)
        {
            PageLog log = new PageLog(PageEnum.Page_Btn, "返回", LogmentPathEnum.Path_SelectTank);
            Logment.self.setPageGoto(log);
        }
        exitPanel();

        if (showSelectChapter)
        {
            // A plane at level 0 or below is replaced with the index from GetRoleILock before the
            // chapter screen opens; the carport is hidden only on this path.
            if ((int)Data.self._saveFollowC[Data.self.curFollowCI].level <= 0)
            {
                Data.self.curFollowCI = Data.self.GetRoleILock(RoleType.T_Plane);
            }
            PanelSelectChapter.OpenPanel(false, false);
            PanelCarport.self.gameObject.SetActive(false);
        }
        else
        {
            PanelSelectTank.OpenPanel(false, false, true);
        }
    }

    public void BtnStart(bool showTip)
    {
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);

        // A plane at level 0 or below opens the buy tip for it and stops; passing showTip false
        // skips this check.
        if (showTip && (int)Data.self._saveFollowC[Data.self.curFollowCI].level <= 0)
        {
            PanelBuyRoleTips.OpenPanel(RoleType.T_Plane, Data.self.curFollowCI);
            return;
        }

        if (!showSelectChapter)
        {
            PageLog log = new PageLog(PageEnum.Page_Btn, "开始", LogmentPathEnum.Path_SelectChapter);
            Logment.self.setPageGoto(log);
        }

        exitPanel();
        // The game load receives showSelectChapter, and the carport is hidden after the load call.
        UiMgr.self.loadGameData(showSelectChapter,false);
        PanelCarport.self.gameObject.SetActive(false);
    }

    //左
    public void BtnLeft()
    {
        if (!canClick) { return; }

        // Wraps around: with MaxFollowC of 5, index 0 goes to 4, and BtnRight wraps 4 back to 0.
        // Unlike the upgrade screen, there is no camera check here.
        Data.self.curFollowCI--;
        if (Data.self.curFollowCI < 0)
        {
            Data.self.curFollowCI = Data.MaxFollowC - 1;
        }

        changeRoleShow(false);
    }

    //右
    public void BtnRight()
    {
        if (!canClick) { return; }

        Data.self.curFollowCI++;
        if (Data.self.curFollowCI >= Data.MaxFollowC)
        {
            Data.self.curFollowCI = 0;
        }

        changeRoleShow(true);
    }

    public void BtnFindTreasure()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "寻宝", LogmentPathEnum.Path_Lucky);
        Logment.self.setPageGoto(log);
        PanelLucky.OpenPanel();
    }

    public void BtnVip()
    {
        PageLog log = new PageLog(PageEnum.Page_Btn, "VIP", LogmentPathEnum.Path_Vip);
        Logment.self.setPageGoto(log);
        PanelVip.OpenPanel(false);
    }

    public void BtnClickRole()
    {
        if (!canClick) { return; }
        PanelCarport.self.planeCarport.ShowSpecialAni();
    }

    private void changeRoleShow(bool right)
    {
        canClick = false;
        Data.self.SetSaveData();
        StartCoroutine(roleShowMoveAni(right));
    }

    /// <summary>
    /// Right slides the model out to the left and the new one in from the right, and left does the
    /// reverse. showDetials(true) swaps the model at 0.3 s, and clicks return after a further 0.4
    /// s.
    /// </summary>
    IEnumerator roleShowMoveAni(bool right)
    {
        if (right)
        {
            PanelCarport.self.planeCarport.moveLeftOutRoles();
        }
        else
        {
            PanelCarport.self.planeCarport.moveRightOutRoles();
        }
        yield return new WaitForSeconds(0.3f);

        showDetials(true);

        if (right)
        {
            PanelCarport.self.planeCarport.moveRightInRoles();
        }
        else
        {
            PanelCarport.self.planeCarport.moveLeftInRoles();
        }

        yield return new WaitForSeconds(0.4f);

        canClick = true;
    }

    private void ShowPushGift()
    {
        // Only triggers the gift check for the plane screen; the result is not used.
        if (ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_SelectPlane)) { }
    }
}
