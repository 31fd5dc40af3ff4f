/*
 * Shows the upgrade panel for one role, either a tank or a follower, chosen by a type and an
 * index. The static OpenPanel fetches the panel from UiMgr once and caches the component in self.
 * openPanel stores the role and the free flag, shows the panel and calls showDetials, which reads
 * the saved level from Data, sets the cost buttons from RoleCostData and passes the stats to
 * PropertyDetials. Clicks go through OnButtonClick to the buttons' handlers. A level change
 * refreshes this panel and, through showPanel, any goal or settlement panel that is open; when the
 * relive panel is open, the role's saved Hp is also set to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanelUpdate : PanelBase 
{
	/// <summary>
	/// Name passed to UiMgr.GetPanel the first time OpenPanel runs.
	/// </summary>
	private const string panelName = "PanelUpdate";

	/// <summary>
	/// Set on the first OpenPanel and cleared in OnDestroy; bePanelActive also needs the object to
	/// be active.
	/// </summary>
	public static PanelUpdate self;
	public PropertyDetials propertyDetials;
	public SortCompent sortTF;


	public ShowCostBtn costMaxLv;
	public ShowCostBtn costMaxLv_KS;
	public ShowCostBtn costUpLv;

	public Button btnBack;
	public Button btnMAXLV;
	public Button btnUPLV;

	//升级按钮
	public Transform uplvTF;
	public Transform freeuplvTF;

	/// <summary>
	/// Both flags come from the same befree argument; only beFreeUpLv is cleared after a free
	/// upgrade, so BtnBack still sees beFreeRelive.
	/// </summary>
	private bool beFreeUpLv;
	private bool beFreeRelive;

	private RoleType roleType;
	private int roleI;
	/// <summary>
	/// Cached by showDetials and used there as the index into upLVCost.
	/// </summary>
	private int curRoleLv;

	public static bool bePanelActive()
	{
		if ((self == null) || !self.gameObject.activeSelf)
		{
			return false;
		}
		return true;
	}

	public static void OpenPanel(RoleType index,int roleI,bool befree)
	{
		// Lazy lookup, so callers never need to fetch the panel first.
		if(self == null)
		{
			var panel = UiMgr.self.GetPanel(panelName);
			self = panel.GetComponent<PanelUpdate>();
		}
		self.openPanel(index,roleI,befree);
	}

	void Awake()
	{
		// Registers the three buttons with the base panel; OnButtonClick then tells them apart by
		// comparing the clicked object.
		AddEventListener(new GameObject[]{btnBack.gameObject,
			btnMAXLV.gameObject,btnUPLV.gameObject});
        SetControlPhoneBack();
	}

	public void openPanel(RoleType index,int roleI,bool befree)
	{
		this.roleType = index;
		this.roleI = roleI;
		gameObject.SetActive(true);

		this.beFreeUpLv = befree;
		this.beFreeRelive = befree;
		showDetials();
	}

	public void exitPanel()
	{
		gameObject.SetActive(false);
	}

	protected override void OnButtonClick(GameObject go)
	{
		
		// Every click plays the same sound before it is dispatched.
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		//返回
		if (go == btnBack.gameObject)
		{
			BtnBack();
		}
		else if (go == btnMAXLV.gameObject)
		{
			BtnMaxLv();
		}
		else if(go == btnUPLV.gameObject)
		{
			BtnUpLv();
		}
	}

    public override void BtnBack()
    {
        // Ends the back-button teaching step if that step is the one showing.
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_UpLV_Back)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_UpLV_Back);
        }
        exitPanel();
        // beFreeRelive stays as openPanel set it, so a panel opened with befree true starts the
        // free-relive teaching on every close.
        if (beFreeRelive)
        {
            PanelTeach.OpenPanel(TeachEnum.Teach_Relive_Free, PanelGameRelive.self.btnRepair.transform, Data.self.selectChapterI);
        }
	}
	public void BtnUpLv()
	{
        // During the free-upgrade teaching step the purchase is skipped: one level is added
        // directly and the free flag is cleared so the normal cost UI returns. The flow then moves
        // on to the back-button step, and the return keeps the paid path from running as well.
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_FreeUp)
        {
            Data.self.UpRoleLv(roleType, roleI, 1);
            beFreeUpLv = false;
            showDetials();
            if (PanelGameRelive.bePanelActive())
            {
                if (roleType == RoleType.T_Tank)
                {
                    Data.self._savePlayers[roleI].Hp = 0;
                }
                else
                {
                    Data.self._saveFollowC[roleI].Hp = 0;
                }
                Data.self.SetSaveData();
            }
            showPanel();
            PanelTeach.OpenPanel(TeachEnum.Teach_UpLV_Back, btnBack.transform, Data.self.selectChapterI);
            return;
        }
		// Paid path. beFreeUpLv is passed to the purchase; the first callback runs on success and
		// refreshes everything, the second closes the panel through BtnBack.
		Data.self.upLVGameRoleBuy(roleType, roleI, beFreeUpLv, () =>
			{
				//刷新数据
				if(PanelGameRelive.bePanelActive())
				{
					//复活窗口
					if(roleType == RoleType.T_Tank)
					{
						Data.self._savePlayers[roleI].Hp = 0;
					}
					else
					{
						Data.self._saveFollowC[roleI].Hp = 0;
					}
					Data.self.SetSaveData();
				}
				showDetials();
				showPanel();
			},() =>
			{
				BtnBack();
			});
	
	}
	public void BtnMaxLv()
	{
		// The second callback is empty, so the panel stays open.
		Data.self.maxLVGameRoleBuy(roleType,roleI,() =>
			{
				showDetials();
				showPanel();
			},() =>
			{
			});
	}


	//刷新界面显示
	private void showPanel()
	{
		//关卡目标
		if (PanelLevelGoal.bePanelActive())
		{
			// Each open goal or settlement panel refreshes its push or pay section; the checks are
			// separate, so several can refresh at once.
			PanelLevelGoal.self.goalPush.showPushDetails();
		}
		if (PanelLevelGoalEndLess.bePanelActive())
		{
			PanelLevelGoalEndLess.self.goalPush.showPushDetails();
		}

		if (PanelGameSuccess.bePanelActive())
		{
			PanelGameSuccess.self.showSettlePushPay();	//胜利窗口
		}
		if (PanelGameFail.bePanelActive())
		{
			PanelGameFail.self.showSettlePushPay();	//失败窗口
		}

		if (PanelEndLessSettle.bePanelActive())
		{
			//无尽模式结算
			PanelEndLessSettle.self.showSettlePushPay();
		}
	}

	public void showDetials()
	{
		// The sort display is updated first, whatever the level.
		sortTF.showSort(roleType, roleI);

		if (roleType == RoleType.T_Tank)
		{
			curRoleLv = Data.self._savePlayers[roleI].level;
		}
		else
		{
			curRoleLv = Data.self._saveFollowC[roleI].level;
		}
		// Below MaxLevel both buttons show; at or above it both are hidden and no cost is read.
		if (curRoleLv < RoleCostData.self.MaxLevel)
		{
			btnUPLV.gameObject.SetActive(true);
			btnMAXLV.gameObject.SetActive(true);

			//最高级花费
			int costNum = 0;
			// An RMB cost takes its price from PaymentData by SdkId, cast to int, so a price of
			// 6.99 shows as 6.
			if(RoleCostData.self.maxLevelCost.costType == Constant.T_IitemType.RMB)
			{
				costNum = (int)PaymentData.self.DicData[RoleCostData.self.maxLevelCost.SdkId].Price;
			}
			else
			{
				costNum = RoleCostData.self.maxLevelCost.costNum;
			}
			costMaxLv.setShowBtn(RoleCostData.self.maxLevelCost.costType, costNum);
			// Both max-level buttons get the same cost.
			costMaxLv_KS.setShowBtn(RoleCostData.self.maxLevelCost.costType, costNum);
			
			// upLVCost is indexed by the current level, so entry n is the cost of going from level
			// n to n+1; because of the check above, indexes 0 to MaxLevel-1 can occur.
			costUpLv.setShowBtn(RoleCostData.self.upLVCost[curRoleLv].costType, RoleCostData.self.upLVCost[curRoleLv].costNum);

		}
		else
		{
			btnUPLV.gameObject.SetActive(false);
			btnMAXLV.gameObject.SetActive(false);
		}
		propertyDetials.showDetials(roleType, roleI);
		// The free flag switches between the paid and the free upgrade button.
		if (beFreeUpLv)
		{
			uplvTF.gameObject.SetActive(false);
			freeuplvTF.gameObject.SetActive(true);
		}
		else
		{
			uplvTF.gameObject.SetActive(true);
			freeuplvTF.gameObject.SetActive(false);
		}
	}



	void OnDisable()
	{
		// Hides every tip whenever the panel is disabled.
		UiMgr.self.panelShowTips.HideAll();
	}

	void OnDestroy()
	{
		// Clears the singleton so the next OpenPanel looks the panel up again.
		self = null;
	}

}
