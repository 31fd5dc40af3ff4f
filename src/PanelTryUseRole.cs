/*
 * Offers either a free trial of a tank or plane role, or a paid unlock of it, on one pausable
 * panel. OpenPanel takes the trial route (openPanel) or the purchase route (PopPanel). Both routes
 * store the role and mode, and then showDetials picks the buttons, price entry, role model and
 * price texts. In trial mode the game pauses until BtnTry starts the trial, and the back button is
 * ignored. In purchase mode BtnBuy runs the unlock and, on success, closes the panel through
 * BtnBack. It then refreshes any open result or goal panels and runs the caller's success
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class PanelTryUseRole : PanelBase
{
    private const string panelName = "PanelTryUseRole";
    public static PanelTryUseRole self;
    public Button btnBack;//返回
    public Button btnTry_YG;//试用
    public Button btnTry_KS;//去试用
    public Button btnBuy_KS;//购买
    public Text uiPriceTX_KS;//快手获取钻石说明_标准价格
    public Text uiPriceTX_KS_HJXR;//快手获取钻石说明_黄晶鲜血价格
    public Text uiPriceTX_KS_BXXD;//快手获取钻石说明_冰霜玄灯价格
    public Button btnBuy_YG;//buy
    public SpriteNumber roleCostNum_YG;
    public Text uiBuyTX;//购买说明_标准价格
    public Text uiBuyTX_HJXR;//购买说明_黄晶鲜血价格
    public Text uiBuyTX_BXXD;//购买说明_冰霜玄灯价格
    public Transform[] tanksTF;
    public Transform[] planesTF;

    /// <summary>
    /// True in purchase mode; it decides which buttons showDetials shows and whether BtnBack may
    /// close the panel.
    /// </summary>
    private bool buyRole;
    private RoleType roleType;
    private int roleI;
    private bool canClick;
    /// <summary>
    /// Set once the tutorial has been opened in place of the trial for tank index 4. The next call
    /// therefore shows the trial itself, and the flag is cleared when the panel closes.
    /// </summary>
    private bool teachTryRole;//修复引导bug
    /// <summary>
    /// When true, closing after a purchase moves on to the chapter-end dialog or the success
    /// screen.
    /// </summary>
    private bool successPop;
    private Action successAction;

    public PanelTryUseRole()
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

    public static void OpenPanel(RoleType roleType,int roleI,bool buy,bool successPop, Action successAction = null)
    {
        // With beUnTryRole set, neither the trial nor the purchase panel is ever shown.
        if (InitSet.self.beUnTryRole)
        {
            return;
        }
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName);
            self = panelTF.GetComponent<PanelTryUseRole>();
        }
        if (!buy)
        {
            self.openPanel(roleType, roleI);
        }
        else
        {
            self.PopPanel(roleType, roleI, buy, successPop, successAction);
        }
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject,btnTry_KS.gameObject, btnTry_YG.gameObject, btnBuy_KS.gameObject, btnBuy_YG.gameObject);
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(RoleType roleType, int roleI)
    {
        if (roleType == RoleType.T_Tank)
        {
            // There is nothing to offer for the role the player is already using.
            if (roleI == Data.self.curPlayerI)
            {
                return;
            }
            else
            {
                // A role that has a level and whose beTry is not CanTry gets no trial offer,
                // whereas a level-0 role passes this check whatever its state.
                if (Data.self._savePlayers[roleI].beTry != TryState.CanTry && Data.self._savePlayers[roleI].level>0)
                {
                    return;
                }
            }
        }
        
        if (roleType == RoleType.T_Plane)
        {
            if (roleI == Data.self.curFollowCI)
            {
                return;
            }
            else
            {
                if (Data.self._saveFollowC[roleI].beTry != TryState.CanTry && Data.self._saveFollowC[roleI].level>0)
                {
                    return;
                }
            }
        }
        // Role type value 0 with index 4 opens the tutorial instead of the trial, but only if
        // PanelTeach reports that it opened.
        if (!teachTryRole && (int)roleType == 0 && roleI == 4)
        {
            if (PanelTeach.OpenPanel(TeachEnum.Teach_TryRole1, null, Data.self.selectChapterI) == true)
            {
                teachTryRole = true;
                return;
            }
        }
        buyRole = false;
        // Pauses the game unconditionally; BtnTry is the path that unpauses it.
        TimeScale.SetPause(true);
        gameObject.SetActive(true);
        this.roleType = roleType;
        this.roleI = roleI;
        showDetials();
        if (roleType == RoleType.T_Tank)
        {
            // Advances the trial state and saves immediately, so the change outlives a restart.
            Data.self._savePlayers[roleI].beTry++;
        }
        else if (roleType == RoleType.T_Plane)
        {
            Data.self._saveFollowC[roleI].beTry++;
        }
        //cb保存数据
        Data.self.SetSaveData();
        // The finger hint points at whichever try button the current layout uses.
        if (AldeniaManager.self.ShowBtUI)
        {
            PanelTeach.self.SetFreeTeach(btnTry_KS.transform, Vector3.zero, true, TeachFingerDic.F_LeftDown);
        }
        else
        {
            PanelTeach.self.SetFreeTeach(btnTry_YG.transform, Vector3.zero, true, TeachFingerDic.F_RightUp);
        }
    }

    public void PopPanel(RoleType roleType, int roleI, bool buy, bool successPop, Action successAction = null)
    {
        // The game is paused only when the game panel is open, and BtnBack mirrors this check when
        // unpausing.
        if (GamePanel.bePanelActive())
        {
            TimeScale.SetPause(true);
        }
        gameObject.SetActive(true);
        this.roleType = roleType;
        this.roleI = roleI;
        buyRole = true;
        this.successPop = successPop;
        this.successAction = successAction;
        showDetials();
    }

    public override void BtnBack()
    {
        // In trial mode the back button does nothing; the panel closes only through BtnTry.
        if (!buyRole)
        {
            return;
        }
        gameObject.SetActive(false);
        if (GamePanel.bePanelActive())
        {
            TimeScale.SetPause(false);
        }
        //购买成功界面
        if (buyRole && successPop)
        {
            // A chapter-end story dialog, if one opens, takes the place of the success screen.
            if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd))
            {
                return;
            }
            PanelGameSuccess.OpenPanel();
        }
        teachTryRole = false;
    }

    //显示详情
    void showDetials()
    {
        // Everything is hidden first so that no button, text or model from a previous opening
        // stays visible.
        hideTransform();
        if (buyRole)
        {
            btnBack.gameObject.SetActive(true);
            btnBuy_YG.gameObject.SetActive(true);
            btnBuy_KS.gameObject.SetActive(true);
        }
        else
        {
            btnTry_YG.gameObject.SetActive(true);
            btnTry_KS.gameObject.SetActive(true);
        }
        int _cost = 0;
        //引用普通关的人物列表，res文件被删除图片显示有问题，活动关数的时候g列表要和普通关的一样
        if (roleType == RoleType.T_Tank)
        {
            // Maps tank index to a payment entry: 2 gives 16, 3 gives 6, 4 gives 7, 5 gives 19 and
            // 6 gives 22. Any other index falls back to 16.
            int _payIndex = 16;
            if (roleI == 2)
            {
                _payIndex = 16;
            }
            else if (roleI == 3)
            {
                _payIndex = 6;
            }
            else if (roleI == 4)
            {
                _payIndex = 7;
            }
            else if(roleI==5)
            {
                _payIndex = 19;
            }
            else if (roleI == 6)
            {
                _payIndex = 22;
            }
            // The shown price is truncated to an int. _cost stays 0 in trial mode, which keeps the
            // price texts below hidden.
            roleCostNum_YG.setNumber((int)PaymentData.self.DicData[_payIndex].Price);
            if (buyRole)
            {
                _cost = (int)PaymentData.self.DicData[_payIndex].Price;
            }
            // Unity's null check lets tanksTF have empty slots for roles with no model.
            if (tanksTF[roleI])
            {
                tanksTF[roleI].gameObject.SetActive(true);
            }
        }
        else
        {
            // Plane index 3 uses entry 8, and every other plane uses entry 9.
            int _payI = roleI == 3 ? 8 : 9;
            roleCostNum_YG.setNumber((int)PaymentData.self.DicData[_payI].Price);
            if (buyRole)
            {
                _cost = (int)PaymentData.self.DicData[_payI].Price;
            }
            if (planesTF[roleI])
            {
                planesTF[roleI].gameObject.SetActive(true);
            }
        }
        if (buyRole && _cost != 0)
        {
            // The name comes from the tank list for role type value 0 and from the plane list
            // otherwise.
            string _str = ((int)roleType) == 0 ? Constant.self.tankNamesStr[roleI] : Constant.self.planeNamesStr[roleI];
            // Index 5 selects the HJXR price label for either role type, while index 6 uses the
            // BXXD label only for type value 0.
            if (roleI == 5)
            {
                uiPriceTX_KS_HJXR.gameObject.SetActive(true);
                uiPriceTX_KS_HJXR.text = _str + "，仅需要" + _cost + "元";
            }
            else if (roleI == 6 && (int)roleType == 0)
            {
                uiPriceTX_KS_BXXD.gameObject.SetActive(true);
                uiPriceTX_KS_BXXD.text = _str + "，仅需要" + _cost + "元";
            }
            else
            {
                uiPriceTX_KS.gameObject.SetActive(true);
                uiPriceTX_KS.text = _str + "，仅需要" + _cost + "元";
            }

            // For the buy text, the HJXR label is used only for plane index 5, so tank index 5
            // falls through to the standard label.
            if (roleI == 5 && roleType == RoleType.T_Plane)
            {
                uiBuyTX_HJXR.gameObject.SetActive(true);
                uiBuyTX_HJXR.text = "点击即为确认花费" + _cost + "元购买" + _str;
            }
            else if (roleI == 6 && (int)roleType == 0)
            {
                uiBuyTX_BXXD.gameObject.SetActive(true);
                uiBuyTX_BXXD.text = "点击即为确认花费" + _cost + "元购买" + _str;
            }
            else
            {
                uiBuyTX.gameObject.SetActive(true);
                uiBuyTX.text = "点击即为确认花费" + _cost + "元购买" + _str;
            }            
        }
        // Input is enabled only after the layout is complete.
        canClick = true;
    }

    //全部隐藏
    void hideTransform()
    {
        btnBack.gameObject.SetActive(false);
        btnTry_YG.gameObject.SetActive(false);
        btnTry_KS.gameObject.SetActive(false);
        btnBuy_YG.gameObject.SetActive(false);
        btnBuy_KS.gameObject.SetActive(false);
        uiPriceTX_KS.gameObject.SetActive(false);
        uiPriceTX_KS_HJXR.gameObject.SetActive(false);
        uiPriceTX_KS_BXXD.gameObject.SetActive(false);
        uiBuyTX.gameObject.SetActive(false);
        uiBuyTX_HJXR.gameObject.SetActive(false);
        uiBuyTX_BXXD.gameObject.SetActive(false);
        foreach (var item in tanksTF)
        {
            if (item)
            {
                item.gameObject.SetActive(false);
            }
        }
        foreach (var item in planesTF)
        {
            if (item)
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Clicks before the first showDetials are ignored.
        if (!canClick)
            return;

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnTry_YG.gameObject)
        {
            BtnTry();
        }
        else if (go == btnTry_KS.gameObject)
        {
            BtnTry();
        }
        else if (go == btnBuy_YG.gameObject)
        {
            BtnBuy();
        }
        else if (go == btnBuy_KS.gameObject)
        {
            BtnBuy();
        }
    }

    public void BtnTry()
    {
        gameObject.SetActive(false);
        // Unpauses the game, undoing the pause set in openPanel.
        TimeScale.SetPause(false);
        teachTryRole = false;
        //生成角色
        Data.self.UpdateGamePlayRoleHp();
        if (roleType == RoleType.T_Tank)
        {
            Player.self.IsDisControl = true;
            // Chapter 0 with tank index 4 marks the player as a trial and switches the background
            // music.
            if(Data.self.selectChapterI == 0 && roleI == 4)
            {
                Player.self.IsShiYong = true;
                SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.M_BG_Try);
            }
            ChapterMgr.self.SwitchPlayer();
        }
        else if (roleType == RoleType.T_Plane)
        {
            Data.self.creatnewplane(roleI);
            // Plane index 4 also opens the fly panel, but only in fly mode.
            if (roleI == 4 && Data.self.beFlyModel)
            {
                GamePanel.self.SetFlyPanel(true);
            }
        }
        // Removes the finger hint placed in openPanel.
        PanelTeach.self.SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_LeftDown);
    }

    public void BtnBuy()
    {
        // On success BtnBack runs first, with buyRole true so the panel really closes, and the
        // open panels are refreshed after it. The failure delegate does nothing, which leaves the
        // panel open.
        Data.self.unLockGameRoleBuy(roleType, roleI, delegate()
        {
            BtnBack();
            // Only when beGetBWC is set are the open goal and settlement panels told about the
            // purchase.
            if (AldeniaManager.self.beGetBWC)
            {
                if (PanelLevelGoal.bePanelActive())
                {
                    PanelLevelGoal.self.goalPush.pushRoleShow.pushBtnContrl.BuyRoleBack();
                }
                if (PanelLevelGoalEndLess.bePanelActive())
                {
                    PanelLevelGoalEndLess.self.goalPush.pushRoleShow.pushBtnContrl.BuyRoleBack();
                }
                if (PanelGameSuccess.bePanelActive())
                {
                    PanelGameSuccess.self.showSettlePushPay();
                }
                if (PanelGameFail.bePanelActive())
                {
                    PanelGameFail.self.showSettlePushPay();
                }
                if (PanelEndLessSettle.bePanelActive())
                {
                    PanelEndLessSettle.self.showSettlePushPay();
                }
            }
            if (successAction != null)
            {
                successAction();
            }
        }, delegate()
        {
        });
    }
}
