/*
 * Runs the endless-mode supply station, which offers either a repair of the active tank and
 * follower to full Hp or a paid unlock of a role. openPanel decides which offer to show; the buy
 * offer wins when both apply, and nothing opens when neither does. Enabling the panel pauses time
 * and blocks input until the ShowBtn coroutine reveals the buttons; disabling it unpauses and
 * clears the repair flags. ShowDetials first hides every optional element, then switches on only
 * those for the chosen offer. After a repair, Update waits for the repair animation to end before
 * closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//补给站 修复箱 之神的奖励箱
public class PanelSupply : PanelBase
{
	public const string panelName = "PanelEndLessSupply";

	public static PanelSupply self;

	/// <summary>
	/// Persisted through PlayerPrefs, so the free-repair chance is spent on the first open ever,
	/// not once per run.
	/// </summary>
	public static bool BeHasRepairFree;
	[Serializable]
	public class SupplyRole
	{
		/// <summary>
		/// Each entry names a role that may be offered, the first wave it can appear at and the
		/// step used by CheckBuyRole.
		/// </summary>
		public LogmentItemEnum itemEnum;
		public int waveBaseNum;
		public int waveFlag;
	}
	public bool BeChangeBuyRole;

	public Image ShowSupplyItem;
	public GameObject ShowRepairWord;
	public GameObject ShowBuyWord;
	public Transform[] roleLightAni;

	public Transform[] RewardTipWords;//奖励说明

	public Text[] RepairTX;
	public Text[] BuyTX;
	public Animator BgAni;
	public Transform BtnRepairTF;
	public Transform BtnBuyTF;
	public Transform TipWords;
	public Animator repairRoleAni;
	public ShowCostBtn btnBuyCost;
	public Button btnRepair;
	public Button btnBuy;
	public Button btnGet;
	public Button btnBack;

	public Sprite[] SupplyItemIMGs;
	public SupplyRole[] supplyRoleList;

	/// <summary>
	/// True when the repair offer is shown, false for the buy offer; read after the delay by
	/// ShowBtn.
	/// </summary>
	bool beSupplyRepair;
	bool beRepairFree;
	bool initAni;
	/// <summary>
	/// Set while the repair animation plays; it blocks clicks and BtnBack until Update finishes it.
	/// </summary>
	bool beRepairRoleAni;
	int repairCostNum;
	/// <summary>
	/// Role chosen by CheckBuyRole and used by ShowDetials and BtnBuy.
	/// </summary>
	RoleType buyRoleType;
	int buyRoleI;

	public static bool bePanelActive ()
	{
		if (self == null || !self.gameObject.activeSelf) {
			return false;
		}
		return true;
	}

	public static void OpenPanel ()
	{
		if (self == null) {
			Transform t = UiMgr.self.GetPanel (panelName);
			if (t) {
				self = t.GetComponent<PanelSupply> ();
			}
		}
		self.openPanel ();
	}

	void Awake ()
	{
		AddEventListener (btnRepair.gameObject, btnBuy.gameObject, btnGet.gameObject, btnBack.gameObject);
	}

	void OnEnable ()
	{
		// Clicks stay disabled until ShowBtn has waited; openPanel calls SetActive before
		// ShowDetials, so this runs first.
		canClick = false;
		TimeScale.SetPause (true);
		repairRoleAni.gameObject.SetActive (false);
		beRepairRoleAni = false;
		GamePanel.self.SetJoySticMove ();
		StartCoroutine (ShowBtn ());
	}

    private void OnDisable ()
	{
		TimeScale.SetPause(false);
        // Cleared on close so the next open decides free repair again.
        beRepairFree = false;
		beSupplyRepair = false;
	}

	void OnDestroy ()
    {
		self = null;
	}

	void Update ()
	{
		if (initAni) {
			AnimatorStateInfo info = BgAni.GetCurrentAnimatorStateInfo (0);
			if (info.normalizedTime >= 1.0f) {
				initAni = false;
			}
		}
		// When the animation reaches its end, the flag is cleared before BtnBack, otherwise
		// BtnBack's guard would refuse to close.
		if(beRepairRoleAni && repairRoleAni.gameObject.activeSelf)
		{
			if(repairRoleAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
			{
				beRepairRoleAni = false;
				repairRoleAni.gameObject.SetActive(false);
				SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Repair);
				BtnBack();
			}
		}
    }

	IEnumerator ShowBtn ()
	{
		// 0.8-second delay before any button can be used.
		yield return(StartCoroutine(Data.self.GameDelayTime(0.8f)));
		canClick = true;
		btnBack.gameObject.SetActive (true);
		if (beSupplyRepair) {
			BtnRepairTF.gameObject.SetActive (true);
			if (beRepairFree) {
				// The tutorial finger is set again here because the repair button was hidden until
				// now.
				PanelTeach.self.SetFreeTeach (btnRepair.transform, Vector3.zero, true, TeachFingerDic.F_RightDown);
			}
		} else {
			BtnBuyTF.gameObject.SetActive (true);
		}
	}

	void openPanel ()
	{
		beSupplyRepair = CheckRepairRole ();
		bool beSupplyBuy = CheckBuyRole ();
		if (!beSupplyRepair && !beSupplyBuy) {
			return;
		}
		// The buy offer takes priority over repair when both apply.
		if (beSupplyBuy) {
			beSupplyRepair = false;
		}

		BeHasRepairFree = PlayerPrefs.GetInt ("BeHasRepairFree", 0) == 1 ? true : false;
		if (!BeHasRepairFree) {
			BeHasRepairFree = true;
			// Free repair is granted only if that first-ever open happens on wave 1; otherwise the
			// chance is lost.
			if (EndLessModeMgr.Instance.waveNum == 1) {
				beRepairFree = true;
			}
			PlayerPrefs.SetInt ("BeHasRepairFree", BeHasRepairFree ? 1 : 0);
		}
		if (beRepairFree) {
			PanelTeach.self.SetFreeTeach (btnRepair.transform, Vector3.zero, true, TeachFingerDic.F_RightDown);
		}

		gameObject.SetActive (true);
		ShowDetials ();
		initAni = true;
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_UpLV_Down);
	}

	public override void BtnBack ()
	{
		// Closing is refused during the opening delay and while the repair animation plays.
		if (!canClick || beRepairRoleAni) {
			return;
		}
		gameObject.SetActive (false);
		PanelTeach.self.SetFreeTeach (null, Vector3.zero, false, TeachFingerDic.F_RightDown);
	}

	void ShowDetials ()
	{
		HideTransform ();
		int itemI = 0;
		if (beSupplyRepair) {
			// Hp fractions of the active tank and follower; the sprite shows whichever is lower,
			// with ties going to the follower.
			float prePlayer = Player.self.curHp * 1f / (int)Data.self._savePlayers [Data.self.curPlayerI].MaxHp;
			float preFollowC = FollowC.self.curHp * 1f / (int)Data.self._saveFollowC [Data.self.curFollowCI].MaxHp;
			if (prePlayer < preFollowC) {
				itemI = Data.self.curPlayerI;
				ShowSupplyItem.sprite = SupplyItemIMGs [Data.self.curPlayerI];
			} else {
				// Followers use indices after the Data.MaxPlayer tank entries in the shared sprite
				// array.
				itemI = Data.self.curFollowCI + Data.MaxPlayer;
				ShowSupplyItem.sprite = SupplyItemIMGs [Data.MaxPlayer + Data.self.curFollowCI];
			}

			float averageHp = (prePlayer + preFollowC) / 2f;
			// Average of the two fractions picks the price: 0.3 and 0.6 average 0.45, so 5000
			// coins.
			repairCostNum = averageHp < 0.5f ? 5000 : 3000;
		} else {
			itemI = buyRoleType == RoleType.T_Tank ? 0 + buyRoleI : Data.MaxPlayer + buyRoleI;
			ShowSupplyItem.sprite = SupplyItemIMGs [itemI];
		}
		// Lights are chosen by itemI only when at least four exist: 7 uses light 1, 1 uses light
		// 2, 0, 3, 6, 8 and 11 use light 3, any other uses light 0.
		if (roleLightAni.Length >= 4) {
			if (itemI == 7) {
				if (roleLightAni [1]) {
                    roleLightAni[1].gameObject.SetActive (true);
				}
			} else if (itemI == 1) {
				if (roleLightAni [2]) {
                    roleLightAni[2].gameObject.SetActive (true);
                }
			} else if (itemI == 0 || itemI == 3 || itemI == 6 || itemI == 8 || itemI == 11) {
                if (roleLightAni[3])
                {
                    roleLightAni[3].gameObject.SetActive(true);
                }
			} else {
				if (roleLightAni [0]) {
                    roleLightAni[0].gameObject.SetActive (true);
                }
			}
		}

		if (EndLessModeMgr.Instance.waveNum <= 10 && Data.self._saveFollowC [1].level <= 0) {//小鸟建兵
			RewardTipWords [1].gameObject.SetActive (true);
		} else if (EndLessModeMgr.Instance.waveNum <= 20 && EndLessModeMgr.Instance.waveNum > 10 
			&& Data.self._savePlayers [4].level <= 0) {//坦克帕金补给 过了10波
			RewardTipWords [2].gameObject.SetActive (true);
		} else {
			RewardTipWords [0].gameObject.SetActive (true);
		}

		if (beSupplyRepair) {
			ShowRepairWord.SetActive (true);
			if (beRepairFree) {
				RepairTX[0].text = "装备破损，全部修复至满耐久？";
				RepairTX[0].gameObject.SetActive(true);
				RepairTX[1].gameObject.SetActive(true);
			} else {
				RepairTX[2].gameObject.SetActive(true);
				RepairTX[2].text = "装备破损，是否花费" + repairCostNum + "金币，全部修复至满耐久？";
			}
		} else {
			ShowBuyWord.SetActive (true);
			string roleName = buyRoleType == RoleType.T_Tank ? Constant.self.tankNamesStr [buyRoleI] : Constant.self.planeNamesStr [buyRoleI];
			int sdkId = buyRoleType == RoleType.T_Tank ? RoleCostData.self.buyTankCost [buyRoleI].buyRoleCost.SdkId : RoleCostData.self.buyPlaneCost [buyRoleI].buyRoleCost.SdkId;
			// The real-money price comes from the payment table, cast to int.
			int sdkMoney = (int)PaymentData.self.DicData [sdkId].Price;
	        if (BuyTX[0])
	        {
	            BuyTX[0].text = roleName + "，仅需" + sdkMoney + "元哦！";
	        }
	        if(BuyTX[1])
	        {
	            BuyTX[1].text = roleName + "，超强助战！";
	        }
		}
		if (!beSupplyRepair) {
			int sdkId = buyRoleType == RoleType.T_Tank ? RoleCostData.self.buyTankCost [buyRoleI].buyRoleCost.SdkId : RoleCostData.self.buyPlaneCost [buyRoleI].buyRoleCost.SdkId;
			int sdkMoney = (int)PaymentData.self.DicData [sdkId].Price;
			btnBuyCost.setShowBtn (Constant.T_IitemType.RMB, sdkMoney);
		}
	}

	void HideTransform ()
	{
		// Everything ShowDetials can switch on is switched off here first, so nothing stays
		// visible from the previous offer.
		for (int i = 0; i < RewardTipWords.Length; i++) {
			RewardTipWords [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < RepairTX.Length; i++) {
			RepairTX [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < roleLightAni.Length; i++) {
			if (roleLightAni [i]) {
                roleLightAni[i].gameObject.SetActive(false);
            }
        }
		BtnRepairTF.gameObject.SetActive (false);
		BtnBuyTF.gameObject.SetActive (false);
		ShowBuyWord.SetActive (false);
		ShowRepairWord.SetActive (false);
	}

	protected override void OnButtonClick (GameObject go)
	{
		if (!canClick || beRepairRoleAni) {
			return;
		}
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		if (go == btnRepair.gameObject) {
			BtnRepair ();
		} else if (go == btnBuy.gameObject || go == btnGet.gameObject) {
			BtnBuy ();
		} else if (go == btnBack.gameObject) {
			BtnBack ();
		}
	}

	void BtnBuy ()
	{
		// The callback runs after a successful unlock and closes the panel whether or not the role
		// is swapped in.
		Data.self.unLockGameRoleBuy (buyRoleType, buyRoleI, delegate {
			if (BeChangeBuyRole) {
				SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_BuyChange);
				Data.self.UpdateGamePlayRoleHp ();
				if (buyRoleType == RoleType.T_Tank) {
					// The current tank object is replaced by the bought prefab at the same
					// position; Player.self is read again afterwards to set up camera, follower
					// link and skill cooldowns.
					Vector3 playerPos = Player.self.transform.position;
					Destroy (Player.self.gameObject);
					Instantiate (GamePlayers.self.players [buyRoleI], playerPos, Quaternion.identity);
					Player.self.SetChangeRoleInGameRun ();

					Data.self.curPlayerI =buyRoleI;
					CameraMgr.self.SetFollowTarget (Player.self.transform);
					FollowC.self.setPlayerself (Player.self);
					GamePanel.self.GetSkillCD ();
					if(Data.self.ChangeRoleAni)
					{
						Data.self.objectPool.SetSpawn(Data.self.ChangeRoleAni, Player.self.myTF.position, Quaternion.identity, Player.self.myTF, true);
					}
				} else {
					Vector3 followCPos = FollowC.self.myTF.position;
					Destroy (FollowC.self.gameObject);
					Instantiate (GamePlayers.self.followCs [buyRoleI], followCPos, Quaternion.identity);
					FollowC.self.SetChangeRoleInGameRun ();
					// The replacement follower gets jishenTF's local z set to 0 and is moved back
					// to the old position.
					Tool.SetLocalPositionZ (FollowC.self.jishenTF, 0);
					FollowC.self.myTF.position = followCPos;
					Data.self.curFollowCI = buyRoleI;
					GamePanel.self.GetSkillCD ();
                    if (Data.self.ChangeRoleAni)
                    {
                        Data.self.objectPool.SetSpawn(Data.self.ChangeRoleAni, FollowC.self.myTF.position, Quaternion.identity, FollowC.self.myTF, true);
                    }
                }
            }
			BtnBack ();
		}, null);
	}

	public void BtnRepair ()
	{
		// A free repair needs no coins; otherwise the cost from ShowDetials is checked and
		// deducted.
		if (beRepairFree || Data.self.costMenoyEnough (Constant.T_IitemType.Coins, repairCostNum)) {
			if (!beRepairFree) {
				Data.self.upateGameSaveData (Constant.T_IitemType.Coins, -repairCostNum);
				ConsumeLog consumeLog = new ConsumeLog (110,
					                        CostTypeEnum.Cost_Coins, repairCostNum, ItemTypeEnum.Item_Buy);
				Logment.self.setConsumeLog (consumeLog);
			}

			PanelTeach.self.SetFreeTeach (null, Vector3.zero, false, TeachFingerDic.F_RightUp);
			// Both roles are restored together, whichever one prompted the offer.
			Player.self.curHp = (int)Data.self._savePlayers [Data.self.curPlayerI].MaxHp;
			FollowC.self.curHp = (int)Data.self._saveFollowC [Data.self.curFollowCI].MaxHp;
			Data.self.UpdateGamePlayRoleHp ();
			Data.self.SetSaveData ();
			Player.self.SetHpInit ();
			FollowC.self.SetHpInit ();

			// Setting this flag hands control to Update, which closes the panel when the animation
			// ends.
			beRepairRoleAni = true;
			repairRoleAni.gameObject.SetActive(true);

			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_UpLV_Ani);

			if(Data.self.RepairAni)
            {
                Data.self.objectPool.SetSpawn(Data.self.RepairAni, Player.self.myTF.position, Quaternion.identity, Player.self.myTF, true);
            }
			if(Data.self.RepairAni)
            {
                Data.self.objectPool.SetSpawn(Data.self.RepairAni, FollowC.self.myTF.position, Quaternion.identity, FollowC.self.myTF, true);
            }
        } else {
			// Not enough coins: the payment prompt opens with id 18 or 11, and the panel stays
			// open.
			int sdkId = AldeniaManager.self.ShowBigGold ? 18 : 11;
			LogmentItemEnum logmentEnum = LogmentItemEnum.Item_SupplyRepair;
            PanelRMBTips.OpenPanel (sdkId, logmentEnum, delegate()
            {
                PaymentData.self.BuyPaymentItem(sdkId);
			}, null);
		}
	}

	bool CheckRepairRole ()
	{
		// Repair is offered when either the tank or the follower is below its MaxHp.
		if (Player.self.curHp >= (int)Data.self._savePlayers [Data.self.curPlayerI].MaxHp 
			&& FollowC.self.curHp >= (int)Data.self._saveFollowC [Data.self.curFollowCI].MaxHp) {
			return false;
		}
		return true;
	}

	bool CheckBuyRole ()
    {
		// No buy offer at all unless beStationBuy is set.
		if(!AldeniaManager.self.beStationBuy)
        {
			return false;
		}

		for (int i = 0; i < supplyRoleList.Length; i++) {
			Role supplyRole = LogmentMgr.self.GetLogmentItemRole (supplyRoleList [i].itemEnum);
			bool RoleHasBuy = supplyRole.roleType == RoleType.T_Tank ? Data.self._savePlayers [supplyRole.roleI].level > 0 : Data.self._saveFollowC [supplyRole.roleI].level > 0;
			// The first unbought role in list order whose base wave is reached is considered.
			if (!RoleHasBuy && EndLessModeMgr.Instance.waveNum >= supplyRoleList [i].waveBaseNum) {
				// Example with waveBaseNum 5 and waveFlag 2: wave 13 gives 8, divided to 4, so it
				// is offered; wave 9 gives 2, not offered; wave 10 gives 5, odd so left as 5, not
				// offered.
				int decDiaNum = EndLessModeMgr.Instance.waveNum - supplyRoleList [i].waveBaseNum;
				if (decDiaNum % supplyRoleList [i].waveFlag == 0) {
					decDiaNum = decDiaNum / supplyRoleList [i].waveFlag;
				}
				if (decDiaNum % 4 == 0) {
					buyRoleType = supplyRole.roleType;
					buyRoleI = supplyRole.roleI;
					return true;
				}
			}
		}
		return false;
	}
}
