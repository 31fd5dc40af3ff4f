/*
 * Pre-level panel for a normal chapter: it shows the chapter number, the goal, a recommended role
 * and the item cards, and it starts the level. OpenPanel looks the panel up through UiMgr on first
 * use and caches it in the static self, which OnDestroy clears. Start goes to BtnStart, which
 * sends the player to repair or energy purchase when needed. Otherwise BtnStart spends the armed
 * cards, sets the matching Data flags and loads the chapter. Unlock, upgrade and repair clicks go
 * straight to the recommended role's pushBtnContrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLevelGoal : PanelBase
{
    const string panelName = "Panellevelgoal";
    public static PanelLevelGoal self;

    public SpriteNumber chapterNum;
    public GoalPush goalPush;
    public LevelTarget levelTarget;
    public CardControl cardControl;

    public Transform btnStartTF;

    /// <summary>
    /// One of these two is chosen in Awake from AldeniaManager.self.beLaborDay, but showLevelGoal
    /// refreshes both LevelTargets either way.
    /// </summary>
    public GameObject nomalTarget;
    public GameObject nomalTarget_LabourDay;
    public LevelTarget levelTarget_LabourDay;

    //ui物体
    public Button btnStart;
    public Button btnBack;
    public Button btnUnLock;
    public Button btnUpLv;
    public Button btnRepair;
    public Button btnCard1;
    public Button btnCard2;
    public Button btnCard3;

    /// <summary>
    /// The 0-based id given to openPanel, used only for the displayed number. The goal text and the
    /// loaded level both use Data.self.selectChapterI instead.
    /// </summary>
    int chapterId;

    /// <summary>
    /// Returns false when the panel has not been opened yet or has been destroyed (self is null),
    /// or when it is hidden.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(int chapterI)
    {
        if (self == null)
        {
            // The lookup happens only while self is null; later opens reuse the cached component.
            Transform panel_tf = UiMgr.self.GetPanel(panelName);
            self = panel_tf.GetComponent<PanelLevelGoal>();
        }
        self.openPanel(chapterI);
    }

    #region override
    void Awake()
    {
        // Registers all eight buttons with PanelBase, so their clicks reach OnButtonClick.
        AddEventListener(btnStart.gameObject, btnBack.gameObject, btnUnLock.gameObject,btnUpLv.gameObject,btnRepair.gameObject,
            btnCard1.gameObject,btnCard2.gameObject,btnCard3.gameObject);
        SetControlPhoneBack();

        // Read only once here, so a later change to beLaborDay shows up only after the panel is
        // recreated.
        nomalTarget.SetActive(!AldeniaManager.self.beLaborDay);
        nomalTarget_LabourDay.SetActive(AldeniaManager.self.beLaborDay);
    }

    void OnDestroy()
    {
        self = null;
    }
    #endregion

    #region 开关界面
    /// <summary>
    /// 开启界面
    /// </summary>
    public void openPanel(int id)
    {
        gameObject.SetActive(true);
        chapterId = id;

        // Runs after chapterId is assigned, because it displays chapterId + 1.
        showLevelGoal();

        //如果是玩家第一次玩游戏
        if (Data.self.savePassChapterI + 1 == 0)
        {
            PanelTeach.self.SetFreeTeach(btnStartTF, Vector3.zero, true,TeachFingerDic.F_RightUp);
        }

        // Cards show once savePassChapterI is 0 or more, or when InitSet.self.passAllChapter is
        // set. exitPanel hides the whole panel, so each reopening runs CardControl.OnEnable again,
        // which clears the armed cards and refreshes the counts.
        if (Data.self.savePassChapterI + 1 > 0||InitSet.self.passAllChapter)
        {
            cardControl.gameObject.SetActive(true);
        }
        else
        {
            cardControl.gameObject.SetActive(false);
        }

        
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
    /// <summary>
    /// Start plays the click sound; every other button plays the back sound before it is
    /// dispatched.
    /// </summary>
    protected override void OnButtonClick(GameObject go)
    {
        if (go == btnStart.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            BtnStart(true,true);
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

            if (go == btnBack.gameObject)
            {
                BtnBack();
            }
            else if (go == btnUnLock.gameObject)
            {
                goalPush.pushRoleShow.pushBtnContrl.BtnUnLock();
            }
            else if (go == btnRepair.gameObject)
            {
                goalPush.pushRoleShow.pushBtnContrl.BtnRepair();
            }
            else if (go == btnUpLv.gameObject)
            {
                goalPush.pushRoleShow.pushBtnContrl.BtnUpLv();
            }
            else if (go == btnCard1.gameObject)
            {
                // The three card buttons map to fixed slots 0, 1 and 2 of CardControl's arrays.
                cardControl.SetUseCard(0);
            }
            else if(go == btnCard2.gameObject)
            {
                cardControl.SetUseCard(1);
            }
            else if (go == btnCard3.gameObject)
            {
                cardControl.SetUseCard(2);
            }
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    /// <summary>
    /// Checks run in order and stop at the first that applies: a broken tank (only when
    /// showRepairTank is set), a broken plane (only when showRepairPlane is set), then energy. The
    /// level loads only when all of them pass.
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
            // Each armed card uses one item through ItemManager.UseItem, logged with its own fixed
            // codes, and sets a Data flag. Cards are spent only on this path, where the level
            // actually starts.
            if (cardControl.beUseCardCoin)
            {
                LogData data = new LogData(ItemTypeEnum.Item_Buy, 102, 1, CostTypeEnum.Cost_Diamond, 102);
                ItemManager.GetInstance.UseItem(LogmentItemEnum.Item_Card_Cion, 1, data);

                Data.self.beUseCardAddCoin = true;
            }

            if (cardControl.beUseCardShield)
            {
                LogData data = new LogData(ItemTypeEnum.Item_Buy, 103, 1, CostTypeEnum.Cost_Diamond, 103);
                ItemManager.GetInstance.UseItem(LogmentItemEnum.Item_Card_Shield, 1, data);

                Data.self.beUseCardShield = true;
            }

            if (cardControl.beUseCardTime)
            {
                LogData data = new LogData(ItemTypeEnum.Item_Buy, 104, 1, CostTypeEnum.Cost_Diamond, 104);
                ItemManager.GetInstance.UseItem(LogmentItemEnum.Item_Card_Time, 1, data);

                Data.self.beUseCardAddTime = true;
            }

            PageLog page2 = new PageLog(PageEnum.Page_Change, "开始", LogmentPathEnum.Path_GamePanel);
            Logment.self.setPageGoto(page2);

            // This panel and chapter selection close, and endlessMode is cleared before the level
            // for selectChapterI loads.
            exitPanel();
            Data.self.endlessMode = false;
            PanelSelectChapter.self.exitPanel();
            ChapterMgr.self.loadGameLevel(Data.self.selectChapterI);
        }
    }

    #endregion

    #region 其他

    /// <summary>
    /// 显示关卡目标
    /// </summary>
    public void showLevelGoal()
    {
        // Shows chapterId + 1, so id 0 displays 1. The normal and holiday targets are both
        // refreshed, whichever one is visible.
        chapterNum.setNumber(chapterId+1);
        levelTarget.showDetials();
        goalPush.showPushDetails();
        levelTarget_LabourDay.showDetials();
    }

    #endregion
}
