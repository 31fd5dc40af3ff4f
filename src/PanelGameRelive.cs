/*
 * Offers a revive, an upgrade or giving up when the tank (Player) or the plane (FollowC) has died.
 * While enabled it pauses TimeScale and, if sound is on, mutes the speak audio, and it undoes both
 * on disable. openPanel records which units are dead but picks the unit to show only while the
 * panel is still hidden. A revive pays the last repairCost entry (nothing during the free
 * tutorial), restores HP and logs the spend, then shows the other dead unit or closes. Giving up
 * opens the endless or normal fail panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameRelive : PanelBase
{
    const string panelName = "PanelGameRelive";
    public static PanelGameRelive self;

    public Text reliveWordTX;

    public ShowTanks showTanks;
    public ShowPlanes showPlanes;

    public Button btnBack;
    public Button btnRepair;
    public Button btnUpLv;

    public Transform RepairTF;
    public Transform freeRepairTF;

    /// <summary>
    /// The unit shown and revived. openPanel sets it only before the panel is active, and
    /// RoleRelive sets it when moving on to the other dead unit.
    /// </summary>
    private RoleType roleType;
    private Constant.T_IitemType costType;
    private int roleI;
    private int costNum;

    /// <summary>
    /// These flags mark units still waiting for a revive; exitPanel clears both, and each revive
    /// clears its own.
    /// </summary>
    private bool beTankDead;
    private bool bePlaneDead;

    /// <summary>
    /// Reset on every openPanel and set only when the Teach_Dead_UP tutorial opens on that call. It
    /// skips the charge in RoleRelive and swaps the cost text for freeRepairTF.
    /// </summary>
    private bool beFreeRepair;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelGameRelive>();
        }
        self.openPanel();
    }

    void Awake()
    {
        AddEventListener(new GameObject[] { btnBack.gameObject, btnRepair.gameObject, btnUpLv.gameObject });
        SetControlPhoneBack();
    }

    void OnEnable()
    {
        TimeScale.SetPause(true);
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetSpeakAudioVolume(0);
        }

    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
        if (SoundEffectMgr.self.beAllSoundPlay)
        {
            SoundEffectMgr.self.SetSpeakAudioVolume(1);
        }
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel()
    {
        // If both units are dead when the panel first opens, the plane check runs second and wins
        // the display, and the tank waits in beTankDead.
        if (Player.self && Player.self.isDead)//来之自己死亡
        {
            beTankDead = true;
            if (!bePanelActive())
            {
                roleType = RoleType.T_Tank;
                roleI = Data.self.curPlayerI;
            }
        }
        if (FollowC.self && FollowC.self.isDead)
        {
            bePlaneDead = true;
            if (!bePanelActive())
            {
                roleType = RoleType.T_Plane;
                roleI = Data.self.curFollowCI;
            }
        }
        if (!bePanelActive())
        {
            gameObject.SetActive(true);
            GamePanel.self.SetJoySticMove();
        }
        beFreeRepair = false;
        // If Teach_Dead_UP is unfinished and PanelTeach reports it opened, the revive becomes
        // free. If the shown unit is already at RoleCostData.MaxLevel, Teach_Relive_Free is also
        // opened on the repair button.
        if (!TeachMgr.self.CheckTeachOver(TeachEnum.Teach_Dead_UP))
        {
            if (PanelTeach.OpenPanel(TeachEnum.Teach_Dead_UP, btnUpLv.transform, Data.self.selectChapterI))
            {
                beFreeRepair = true;
                if ((roleType == RoleType.T_Tank && Data.self._savePlayers[roleI].level >= RoleCostData.self.MaxLevel) || (roleType == RoleType.T_Plane && Data.self._saveFollowC[roleI].level >= RoleCostData.self.MaxLevel))
                {
                    PanelTeach.OpenPanel(TeachEnum.Teach_Relive_Free, btnRepair.transform, Data.self.selectChapterI);
                }
            }
        }
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        beTankDead = false;
        bePlaneDead = false;
    }

    void showDetials()
    {
        showSettlePushPay();
        // A revive always costs the last repairCost entry; its type and amount are kept for
        // BtnRelive and RoleRelive.
        costType = RoleCostData.self.repairCost[RoleCostData.self.repairCost.Length - 1].costType;
        costNum = RoleCostData.self.repairCost[RoleCostData.self.repairCost.Length - 1].costNum;
        reliveWordTX.text = costNum + Constant.self.getObjStr(costType);

        if (beFreeRepair)
        {
            freeRepairTF.gameObject.SetActive(true);
            RepairTF.gameObject.SetActive(false);
            reliveWordTX.gameObject.SetActive(false);
        }
        else
        {
            freeRepairTF.gameObject.SetActive(false);
            RepairTF.gameObject.SetActive(true);
            reliveWordTX.gameObject.SetActive(true);
        }
    }

    #region 事件处理
    protected override void OnButtonClick(GameObject go)
    {
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnRepair.gameObject)
        {
            BtnRelive();
        }
        else if (go == btnUpLv.gameObject)
        {
            BtnUpdate();
        }
    }

    /// <summary>
    /// Giving up closes this panel first, which unpauses through OnDisable, then opens
    /// PanelEndLessSettle in endless mode and PanelGameFail otherwise.
    /// </summary>
    public override void BtnBack()
    {
        exitPanel();
        if (Data.self.endlessMode)
        {
            PanelEndLessSettle.OpenPanel();
        }
        else
        {
            PanelGameFail.OpenPanel();
        }
    }
    public void BtnRelive()
    {
        // A free revive skips the funds check; if the Teach_Relive_Free tutorial is showing, it is
        // marked finished before reviving.
        if (Data.self.costMenoyEnough(costType, costNum) || beFreeRepair)
        {
            if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_Relive_Free)
            {
                PanelTeach.self.SetEndTeach(TeachEnum.Teach_Relive_Free);
            }
            RoleRelive();
        }
        else
        {
            // When funds are short it offers payment item 18 if ShowBigGold is set and 11
            // otherwise. The revive is not done here, and the cancel callback does nothing.
            int sdkId = AldeniaManager.self.ShowBigGold ? 18 : 11;
            LogmentItemEnum logmentItemEnum=LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Relive);
            PanelRMBTips.OpenPanel(sdkId,logmentItemEnum , () =>
           {
               PaymentData.self.BuyPaymentItem(sdkId);
           }, 
           () =>
           {

           });
        }
    }

    void RoleRelive()
    {
        if (!beFreeRepair)
        {
            Data.self.upateGameSaveData(costType, -costNum);
        }
        if (roleType == RoleType.T_Tank)
        {
            Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            Player.self.SetRevive();
            beTankDead = false;
        }
        else if (roleType == RoleType.T_Plane)
        {
            Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            FollowC.self.relife();
            bePlaneDead = false;
        }
        GamePanel.self.GetSkillCD();
        Data.self.SetSaveData();
        LogmentItemEnum logmentItemEnum = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Relive);
        // The log records costNum and the unit's level even for a free revive. Coins map to
        // Cost_Coins and any other cost type to Cost_Diamond.
        ConsumeLog consumeLog = new ConsumeLog(logmentItemEnum, costType == Constant.T_IitemType.Coins ? CostTypeEnum.Cost_Coins : CostTypeEnum.Cost_Diamond, costNum, ItemTypeEnum.Item_Buy, roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI].level : Data.self._saveFollowC[roleI].level);
        Logment.self.setConsumeLog(consumeLog);
        // If the other unit is still dead, the panel stays open and switches to it. For example,
        // reviving the plane while beTankDead is true shows the current tank next.
        if (beTankDead||bePlaneDead)
        {
            if (beTankDead)
            {
                roleType = RoleType.T_Tank;
                roleI = Data.self.curPlayerI;
            }
            else if (bePlaneDead)
            {
                roleType = RoleType.T_Plane;
                roleI = Data.self.curFollowCI;
            }
            showDetials();
        }
        else
        {
            exitPanel();
        }
    }
    /// <summary>
    /// During the Teach_Dead_UP tutorial it opens PanelUpdate with true and chains Teach_FreeUp
    /// onto its upgrade button; otherwise it passes false.
    /// </summary>
    public void BtnUpdate()
    {
        PageLog pageLog = new PageLog(PageEnum.Page_Change, "升级", LogmentPathEnum.Path_Update);
        Logment.self.setPageGoto(pageLog);
        if (PanelTeach.bePanelActive()&&PanelTeach.self.teachEnum == TeachEnum.Teach_Dead_UP)
        {
            PanelUpdate.OpenPanel(roleType, roleI, true);
            PanelTeach.OpenPanel(TeachEnum.Teach_FreeUp, PanelUpdate.self.btnUPLV.transform, Data.self.selectChapterI);
        }
        else
        {
            PanelUpdate.OpenPanel(roleType, roleI,false);
        }
    }
    #endregion

    void showSettlePushPay()
    {
        if (roleType == RoleType.T_Tank)
        {
            showTanks.gameObject.SetActive(true);
            showPlanes.gameObject.SetActive(false);
            showTanks.showTanks(roleI);
        }
        else
        {
            showTanks.gameObject.SetActive(false);
            showPlanes.gameObject.SetActive(true);
            showPlanes.showPlanes(roleI);
        }
    }
}
