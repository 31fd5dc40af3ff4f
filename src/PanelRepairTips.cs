/*
 * Shows a confirmation panel for restoring one role's durability (Hp) to its MaxHp, paid either
 * with prop cards or with a currency cost. OpenPanel finds the panel once through UiMgr and caches
 * it in self. openPanel then records the role, picks the card item id and calls showDetials.
 * showDetials reads the role's save record, fills the bar and works out the card count and cost
 * that BtnRepair later spends. A successful repair refreshes any open tank or plane panels, saves
 * and closes; when the player can pay neither way, a payment prompt opens instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelRepairTips : PanelBase
{
	private const string panelName = "PanelrepairTips";

	/// <summary>
	/// Cached instance shared by all static calls; OnDestroy clears it so the next OpenPanel looks
	/// the panel up again.
	/// </summary>
	public static PanelRepairTips self;
	public Image hpFillImg;
	public Text nowHpTX;
	public Text maxHpTX;
	public Text costword;
    public Text propCardNum;
    public Image[] propCardImg;

	public Button btnBack;
	public Button btnRepair;
	public Button bgBtn;
	private RoleType roleType;
	private int roleI;
	private CostDatas costData;

    /// <summary>
    /// Number of cards the pending repair will consume, set by showDetials; zero makes BtnRepair
    /// take the currency path.
    /// </summary>
    private int useCardRepir;
    private int costPropCardItemId;

	public static void OpenPanel(RoleType roleType, int roleI)
	{
		// The lookup runs only on the first call; later calls reuse the cached component.
		if (self == null) {
			Transform t = UiMgr.self.GetPanel (panelName);
			self = t.GetComponent<PanelRepairTips> ();
		}
		self.openPanel (roleType, roleI);
	}

	void Awake ()
	{
		AddEventListener (btnBack.gameObject, btnRepair.gameObject, bgBtn.gameObject);
		SetControlPhoneBack ();
	}

	void OnDestroy ()
	{
		self = null;
	}

	void showDetials ()
    {
        // Reset first, so a full or under-stocked role never keeps a card count from the previous
        // role.
        useCardRepir = 0;
		Data.SavePlayer sd;
		if (roleType == RoleType.T_Tank) {
			sd = Data.self._savePlayers [roleI];
		} else {
			sd = Data.self._saveFollowC [roleI];
		}
		nowHpTX.text = sd.Hp.ToString ();
		maxHpTX.text = sd.MaxHp.ToString ();
		float percent = (float)sd.Hp / (float)sd.MaxHp;
		hpFillImg.fillAmount = percent;

        propCardImg[0].gameObject.SetActive(costPropCardItemId == 100);
        propCardImg[1].gameObject.SetActive(costPropCardItemId == 101);
        int num = ItemManager.GetInstance.GetItem(costPropCardItemId).Count;
        propCardNum.text = "拥有" + num;

		if (sd.Hp == sd.MaxHp) {
			costword.text = "当前耐久已满";
		} else {
			// Cost is chosen by the integer Hp percentage, e.g. Hp 300 of MaxHp 1000 gives 30.
			costData = RoleCostData.self.getRepairCost ((int)(percent * 100));

            // One card restores up to 200 Hp, rounded up: 450 missing gives 450 / 200 = 2,
            // remainder 50, so 3 cards.
            int useNum = (sd.MaxHp - sd.Hp) / 200;

            if ((sd.MaxHp - sd.Hp) % 200 > 0)
            {
                useNum++;
            }

            // Cards are used only when the player holds the whole amount; partial card use is
            // never offered.
            if (num >= useNum)
            {
                useCardRepir = useNum;
                costword.text = "是否消耗" + useNum + "张" + ItemManager.GetInstance.GetItem(costPropCardItemId).name + "修复？";
            }
            else
            {
                costword.text = ItemManager.GetInstance.GetItem(costPropCardItemId).name + "不足\n是否花费" + costData.costNum + Constant.self.getObjStr(costData.costType) + "修复？";
            }
		}
	}

	public void openPanel (RoleType type, int roleI)
	{
		roleType = type;
		this.roleI = roleI;
		gameObject.SetActive (true);

        // The item id must be set before showDetials, which reads it for the icons, the count and
        // the text.
        if (type == RoleType.T_Tank)
        {
            costPropCardItemId = 100;
        }
        else
        {
            costPropCardItemId = 101;
        }

		showDetials ();
	}

	public void exitPanel ()
	{
		gameObject.SetActive (false);
	}

	protected override void OnButtonClick (GameObject go)
	{
		// A background click closes the panel only when the role is already at full Hp.
		if (go == bgBtn.gameObject) {
			Data.SavePlayer sd;
			if (roleType == RoleType.T_Tank) {
				sd = Data.self._savePlayers [roleI];
			} else {
				sd = Data.self._saveFollowC [roleI];
			}
			if (sd.Hp == sd.MaxHp) {
				BtnBack ();
			}
		} else {
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
			if (go == btnBack.gameObject) {
				BtnBack ();
			} else if (go == btnRepair.gameObject) {
				BtnRepair ();
			}
		}
	}

	public override void BtnBack ()
	{
		exitPanel ();
	}

	public void BtnRepair ()
	{
		Data.SavePlayer sd;
		if (roleType == RoleType.T_Tank) {
			sd = Data.self._savePlayers [roleI];
		} else {
			sd = Data.self._saveFollowC [roleI];
		}
		// Also guards a second click after the role was already repaired.
		if (sd.Hp == sd.MaxHp) {
			UiMgr.self.panelShowTips.ShowWordTips ("耐久已满，无需修复！");
			return;
		}
        // The card path skips the currency check entirely.
        if (useCardRepir > 0 || Data.self.costMenoyEnough(costData.costType, costData.costNum))
        {
            if (useCardRepir > 0)
            {
                LogmentItemEnum log = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Repair);
                ItemManager.GetInstance.UseItem(costPropCardItemId, useCardRepir, new LogData(ItemTypeEnum.Item_Buy, (int)log, useCardRepir, CostTypeEnum.Cost_Coins,
                costPropCardItemId));
            }
            else
            {
                Data.self.upateGameSaveData(costData.costType, -costData.costNum);
                LogmentItemEnum log = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Repair);
                ConsumeLog consumeLog = new ConsumeLog(log,
                                            costData.costType == Constant.T_IitemType.Coins ? CostTypeEnum.Cost_Coins : CostTypeEnum.Cost_Diamond,
                                            costData.costNum, ItemTypeEnum.Item_Buy, roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI].level : Data.self._saveFollowC[roleI].level
                                        );
                Logment.self.setConsumeLog(consumeLog);

            }

            // Writes straight into the save arrays, so the other panels refreshed below read the
            // new Hp.
            if (roleType == RoleType.T_Tank)
            {
                Data.self._savePlayers[roleI].Hp = Data.self._savePlayers[roleI].MaxHp;
            }
            else
            {
                Data.self._saveFollowC[roleI].Hp = Data.self._saveFollowC[roleI].MaxHp;
            }
            showDetials();
			if (PanelSelectTank.bePanelActive ()) {
				PanelSelectTank.self.showDetials (false);
			}
			if (PanelTankUpdate.bePanelActive ()) {
				PanelTankUpdate.self.showDetials (false);
			}
			if (PanelSelectPlane.bePanelActive ()) {
				PanelSelectPlane.self.showDetials (false);
			}
			if (PanelPlaneUpdate.bePanelActive ()) {
				PanelPlaneUpdate.self.showDetials (false);
			}
            // Saving happens before the panel closes so the restored Hp is persisted.
            Data.self.SetSaveData();
            exitPanel();
		}
        else
        {
	        // Neither cards nor currency suffice: the payment prompt opens with id 18 or 11,
	        // depending on ShowBigGold, and this panel stays open.
	        int sdkId = AldeniaManager.self.ShowBigGold ? 18 : 11;
	        LogmentItemEnum logmentEnum = LogmentMgr.self.GetRoleEnumType(roleType, roleI, LogmentMgr.RoleLogmentType.Repair);
	        PanelRMBTips.OpenPanel (sdkId, logmentEnum, ()=>{
		        PaymentData.self.BuyPaymentItem(sdkId);
			}, ()=>{}
	        );
		}
    }
}
