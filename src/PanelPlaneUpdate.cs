/*
 * Runs the plane upgrade screen as a singleton panel that is looked up on first use. Each time it
 * is enabled it refreshes the widgets for the current plane and plays a staged intro. The player
 * can then cycle planes with buttons or swipes, and unlock, level-up and max-level presses go to
 * PlaneBtnContrl. The selected plane is Data.self.curFollowCI, shared with PanelSelectPlane, and
 * it is saved before the carport models slide. canClick blocks input during the intro and each
 * slide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelPlaneUpdate : PanelBase
{
    private const string panelName = "PanelPlaneUpdate";

    public static PanelPlaneUpdate self;

    public RectTransform thisTF;

    public PropertyDetials propertyDetials;
    public SelectPoint selectPoints;
    public PlaneBtnContrl planeBtnContrl;
    public SlideEventTrigger slideEventTrigger;

    public Transform btnBackTF;
    public Button btnBack,
        btnLeft,btnRight,
        btnUnLock,
        btnUpLv,
        btnMaxLevel;

    /// <summary>
    /// Set by openPanel and passed back to PanelSelectPlane.OpenPanel in BtnBack, so the plane
    /// screen reopens in the same mode it was opened in.
    /// </summary>
    private bool showSelectChapter;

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

    /// <summary>
    /// UiMgr is asked for the panel only while the static reference is null; OnDestroy clears it,
    /// so a destroyed panel is fetched again on the next open.
    /// </summary>
    public static void OpenPanel(bool showSelectChapter)
    {
        if (self == null)
        {
            var panelTF = UiMgr.self.GetPanel(panelName);
            self = panelTF.GetComponent<PanelPlaneUpdate>();
        }

        self.openPanel(showSelectChapter);
    }

    void Awake()
    {
        // Swipe left, swipe right and a tap on the model call the same handlers as the buttons, so
        // they obey the same canClick and camera checks.
        slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
        AddEventListener(btnBack.gameObject, btnLeft.gameObject, btnRight.gameObject, btnUnLock.gameObject, btnUpLv.gameObject, btnMaxLevel.gameObject);
        SetControlPhoneBack();
    }

    void OnEnable()
    {
       // false leaves the carport model as it is and only refreshes the buttons, points and
       // properties for the current index.
       showDetials(false);

       initPanelAni();
    }
    void OnDisable()
    {
        UiMgr.self.panelShowTips.HideAll();
    }
    void OnDestroy()
    {
        self = null;
    }

    void openPanel(bool showSelectChapter)
    {
        this.showSelectChapter = showSelectChapter;
        gameObject.SetActive(true);
    }

    void initPanel()
    {
        propertyDetials.gameObject.SetActive(false);
        planeBtnContrl.gameObject.SetActive(false);
        btnBackTF.gameObject.SetActive(false);
    }

    void initPanelAni()
    {
        canClick = false;
        initPanel();
        StartCoroutine(showInitPanelAni());
    }
    /// <summary>
    /// Staged reveal: details appear at once, the button group 0.3 s later with its own animation,
    /// then the back button and input 0.2 s after that, about 0.5 s in all.
    /// </summary>
    IEnumerator showInitPanelAni()
    {
        propertyDetials.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        planeBtnContrl.gameObject.SetActive(true);

        planeBtnContrl.showInitAni();

        yield return new WaitForSeconds(0.2f);
        btnBackTF.gameObject.SetActive(true);
        canClick = true;
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Every accepted press plays the back sound; btnBack is tested on its own before the
        // else-if chain, which can never match it.
        if (!canClick) { return; }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) { BtnBack(); }
        if (go == btnLeft.gameObject)
        {
            BtnLeft();
        }
        else if (go == btnRight.gameObject)
        {
            BtnRight();
        }
        else if (go == btnUnLock.gameObject)
        {
            planeBtnContrl.BtnUnLock();
        }
        else if (go == btnUpLv.gameObject)
        {
            planeBtnContrl.BtnUpdateLV();
        }
        else if (go == btnMaxLevel.gameObject)
        {
            planeBtnContrl.BtnMaxLevel();
        }
    }

    //返回
    public override void BtnBack()
    {
        // Ignored while the carport camera is still moving in, so the panel cannot be left
        // mid-transition.
        if (PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
        {
            return;
        }

        PageLog log = new PageLog(PageEnum.Page_Btn, "返回", LogmentPathEnum.Path_SelectPlane);
        Logment.self.setPageGoto(log);
        gameObject.SetActive(false);
        // showproperty true makes PanelSelectPlane skip its pushed-plane choice and refresh
        // widgets without swapping the model.
        PanelSelectPlane.OpenPanel(showSelectChapter, true, false);
        PanelCarport.self.setCameraMoveChange(CameraMoveType.MOVEOUT, 0, null);
    }

    public void BtnUpdate()
    {
    }

    //左
    public void BtnLeft()
    {
        if (PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
        {
            return;
        }
        if (!canClick) { return; }

        // Wraps around: with MaxFollowC of 5, index 0 goes to 4; BtnRight likewise wraps 4 back to
        // 0.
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
        if (PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
        {
            return;
        }
        if (!canClick) { return; }

        Data.self.curFollowCI++;
        if (Data.self.curFollowCI >= Data.MaxFollowC)
        {
            Data.self.curFollowCI = 0;
        }

        changeRoleShow(true);
    }

    public void BtnClickRole()
    {
        if (!canClick) { return; }
        PanelCarport.self.planeCarport.ShowSpecialAni();
    }

    public void showDetials(bool change)
    {
        if (change)
        {
            PanelCarport.self.planeCarport.ShowChangeRoles(Data.self.curFollowCI);
        }
        planeBtnContrl.showBtn(true);
        selectPoints.init(Data.self.curFollowCI, Data.MaxFollowC);
        propertyDetials.showDetials(RoleType.T_Plane, Data.self.curFollowCI);
    }

    private void changeRoleShow(bool right)
    {
        canClick = false;
        Data.self.SetSaveData();
        StartCoroutine(roleShowMoveAni(right));
    }

    /// <summary>
    /// Right slides the current model out to the left and the new one in from the right, and left
    /// does the reverse. Details swap at the 0.3 s midpoint, and clicks stay blocked for about 0.7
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
}
