/*
 * Asks whether to fully repair a broken tank or plane for the price from
 * RoleCostData.getRepairCost(0). A repair spends the currency, restores HP in the save data,
 * saves, logs the spend and closes. Going back calls BtnStart(false, isTank) on whichever of
 * PanelLevelGoal or PanelLevelGoalEndLess is active, while a successful repair does this only for
 * PanelLevelGoal.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameRepair : PanelBase
{
    const string panelName = "PanelGameRepair";
    public static PanelGameRepair self;

    public Text repairWord;

    public Button btnBack;
    public Button btnRepair;

    /// <summary>
    /// Refilled by showDetials on each open, and BtnRepair reads it for both the check and the
    /// charge.
    /// </summary>
    private CostDatas repairdata;

    private RoleType roleType;
    private int roleI;

    public static void OpenPanel(RoleType roleType, int roleI)
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelGameRepair>();
        }
        self.openPanel(roleType, roleI);
    }

    void Awake()
    {
        AddEventListener(new GameObject[] { btnBack.gameObject, btnRepair.gameObject });
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(RoleType roleType, int roleI)
    {
        this.roleType = roleType;
        this.roleI = roleI;
        gameObject.SetActive(true);
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    #region 界面事件
    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnRepair.gameObject)
        {
            BtnRepair();
        }
    }

    public override void BtnBack()
    {
        exitPanel();
        if (PanelLevelGoal.bePanelActive())
        {
            PanelLevelGoal.self.BtnStart(false, roleType == RoleType.T_Tank ? true : false);
        }
        else if (PanelLevelGoalEndLess.bePanelActive())
        {
            PanelLevelGoalEndLess.self.BtnStart(false, roleType == RoleType.T_Tank ? true : false);
        }
    }

    public void BtnRepair()
    {

        // Tank and plane saves share the Data.SavePlayer type, so one variable serves both
        // branches.
        Data.SavePlayer role = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
        // At full HP it shows a tip and spends nothing.
        if (role.Hp == role.MaxHp)
        {
            UiMgr.self.panelShowTips.ShowWordTips("耐久已满，无需修复！");
            return;
        }
        // The currency is deducted first as a negative delta, then HP is restored, then
        // SetSaveData persists both before the spend is logged.
        if (Data.self.costMenoyEnough(repairdata.costType, repairdata.costNum))
        {
            Data.self.upateGameSaveData(repairdata.costType, -repairdata.costNum);
            if (roleType == RoleType.T_Tank)
            {
                Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            }
            else
            {
                Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            }
            Data.self.SetSaveData();
            LogmentItemEnum logmentItemEnum = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Repair);
            ConsumeLog consumeLog = new ConsumeLog(logmentItemEnum, repairdata.costType == Constant.T_IitemType.Coins ? CostTypeEnum.Cost_Coins : CostTypeEnum.Cost_Diamond, repairdata.costNum, ItemTypeEnum.Item_Buy, roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI].level : Data.self._saveFollowC[roleI].level);
            Logment.self.setConsumeLog(consumeLog);
            exitPanel();
            if (PanelLevelGoal.bePanelActive())
            {
                PanelLevelGoal.self.BtnStart(false, roleType == RoleType.T_Tank ? true : false);
            }

        }
        else
        {
            // When funds are short it shows the same payment offer as a revive: id 18 with
            // ShowBigGold, 11 otherwise. The panel stays open.
            int sdkId = AldeniaManager.self.ShowBigGold ? 18 : 11;
            LogmentItemEnum logmentItemEnum=LogmentMgr.self.GetRoleEnumType(roleType, roleI,LogmentMgr.RoleLogmentType.Repair);
            PanelRMBTips.OpenPanel(sdkId, logmentItemEnum, () =>
            {
                PaymentData.self.BuyPaymentItem(sdkId);
            }, () =>
            {

            });
        }
    }
    #endregion
    #region 逻辑处理

    void showDetials()
    {
        // A broken unit (0 %) pays the last cost entry of getRepairCost, the same price as revive.
        repairdata = RoleCostData.self.getRepairCost(0);
        // The name comes from the tank or plane name table, indexed by roleI.
        string roleName = roleType == RoleType.T_Tank ? Constant.self.tankNamesStr[roleI] : Constant.self.planeNamesStr[roleI];
        repairWord.text = roleName + "已经完全破损，\n是否花费" + repairdata.costNum + Constant.self.getObjStr(repairdata.costType) + "修复至满耐久？";
    }
    #endregion
}
