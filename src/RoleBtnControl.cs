/*
 * Manages the unlock, upgrade, max-level and repair buttons for one tank or plane role. showBtn
 * reads the role's save data, cost entry and debris count, hides every button, then shows the
 * unlock set for level 0 or the upgrade set otherwise, storing btnType, roleDatas, roleType and
 * roleI for later calls. showInitAni replays a staged reveal from that stored state, so showBtn
 * must run first. The purchase handlers call into Data and then refresh whichever of
 * PanelSelectTank and PanelTankUpdate is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleBtnControl : MonoBehaviour {
	public RectTransform thisTF;
	public Transform btnUnLockTF;
	public Transform btnUpdate;
	public Transform btnMaxLevelTF;
	public Transform btnRepair;
	public ShowCostBtn costUnLock;
	public ShowCostBtn costUnLock_KS;
	public ShowCostBtn costUpdate;
	public ShowCostBtn costMaxLv;
	public ShowCostBtn costMaxLv_KS;

	//碎片解锁
	public Transform unLockDebris;
	public Text unLockDebrisCost;
	public Image unLockDebrisImg;

	public Transform upLVDianTF;
	public Animator upLVAniBreath;
	public Transform upLVAniLight;
	//data
	private RoleCost roleCost;
	private Data.SavePlayer roleDatas;
	private RoleType roleType;
	private int roleI;
	/// <summary>
	/// 0 while the role is level 0 and the unlock set is shown, 1 once it is unlocked; written by
	/// showBtn and read by showInitAni.
	/// </summary>
	private int btnType = 0;
	private bool beHideUpLvBtn = false;//隐藏强化功能
	//动画
	private Vector3 initPos;
	void Awake()
	{
		// Saved so showInitAni can reset the panel to its laid-out position on every replay.
		initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
	}
	public void showInitAni()
	{
		thisTF.anchoredPosition3D = new Vector3(initPos.x, initPos.y, initPos.z);
		btnUnLockTF.gameObject.SetActive(false);
		btnUpdate.gameObject.SetActive(false);
		btnMaxLevelTF.gameObject.SetActive(false);
		// An unlocked role at or above MaxLevel gets no button revealed here.
		if(btnType == 0)
		{
			StartCoroutine(showBtnAni(true));
		}
		else
		{
			if((int)roleDatas.level < RoleCostData.self.MaxLevel)
			{
				StartCoroutine(showBtnAni(false));
			}
		}
	}
	private IEnumerator showBtnAni(bool buy)
	{
		if(buy)
		{
			btnUnLockTF.gameObject.SetActive(true);
			yield return null;
		}
		else
		{
			if((int)roleDatas.level >= RoleCostData.self.MaxLevel && beHideUpLvBtn) //跳转到最高级
			{
			}
			else
			{
				btnUpdate.gameObject.SetActive(true);
				yield return new WaitForSeconds(0.2f);
				btnMaxLevelTF.gameObject.SetActive(true);
			}
		}
	}
	//被调用的函数，非update函数，需要刷新界面调用
	public void showBtn(RoleType roleType, int roleI, bool beHideUpLVBtn)
	{
		this.roleType = roleType;
		this.roleI = roleI;
		// Tanks read _savePlayers, buyTankCost and tankDebris; any other role type reads
		// _saveFollowC and the plane cost and debris arrays at the same index.
		this.roleDatas = roleType == RoleType.T_Tank ? Data.self._savePlayers[roleI] : Data.self._saveFollowC[roleI];
		this.roleCost = roleType != RoleType.T_Tank ? RoleCostData.self.buyPlaneCost[roleI] : RoleCostData.self.buyTankCost[roleI];
		var debirs = roleType != RoleType.T_Tank ? Data.self.planeDebris[roleI] : Data.self.tankDebris[roleI];
		hideTransform();
		//按钮显示
		if((int)roleDatas.level == 0)
		{
			btnType = 0;
			btnUnLockTF.gameObject.SetActive(true);
			var unlockBuy = roleCost.buyRoleCost.costType;

			// RMB costs show the PaymentData price looked up by the cost's SdkId, while other
			// currencies show costNum directly.
			if(unlockBuy == Constant.T_IitemType.RMB)
			{
				var SdkId = roleCost.buyRoleCost.SdkId;
				costUnLock.setShowBtn(unlockBuy, (int)PaymentData.self.DicData[SdkId].Price);
				costUnLock_KS.setShowBtn(unlockBuy, (int)PaymentData.self.DicData[SdkId].Price);
			}
			else
			{
				costUnLock.setShowBtn(unlockBuy, roleCost.buyRoleCost.costNum);
				costUnLock_KS.setShowBtn(unlockBuy, roleCost.buyRoleCost.costNum);
			}
			// Debris-unlockable roles show owned and required debris, and once enough is held both
			// cost buttons are relabelled with the debris cost, overriding the price just set.
			if(roleCost.beUseDebris)
			{
				unLockDebris.gameObject.SetActive(true);
				string debrisCost = "(" + debirs + "/" + roleCost.costDedirsNum + "         )";
				unLockDebrisCost.text = debrisCost;
				unLockDebrisImg.sprite = roleType != RoleType.T_Tank ? Constant.self.planeDebrisImg[roleI] : Constant.self.tankDebrisImg[roleI];
				if(debirs >= roleCost.costDedirsNum)
				{
					costUnLock.setShowBtn(roleCost.debrisType, roleCost.costDedirsNum);
					costUnLock_KS.setShowBtn(roleCost.debrisType, roleCost.costDedirsNum);
				}
			}
			else
			{
				unLockDebris.gameObject.SetActive(false);
			}
		}
		else
		{
			btnType = 1;
			unLockDebris.gameObject.SetActive(false);
			//按钮状态
			bool needSetFalse = false;
			bool beMaxLv = (int)roleDatas.level < RoleCostData.self.MaxLevel ? false : true; //是否满级
			// needSetFalse is true only when the beRepairBtn switch is on, HP is full and the role
			// is below max level; on the selection screen it shows the max-level button and hides
			// repair, and elsewhere both are shown.
			if(AldeniaManager.self.beRepairBtn && (int)roleDatas.Hp >= (int)roleDatas.MaxHp && !beMaxLv)
			{
				needSetFalse = true;
			}
			// The upgrade button is hidden only when the role is at max level and the caller asked
			// to hide it; the cost comes from upLVCost[level-1], so level 1 uses entry 0.
			if(!beMaxLv || !beHideUpLVBtn)
			{
				btnUpdate.gameObject.SetActive(true);
				costUpdate.setShowBtn(RoleCostData.self.upLVCost[(int)roleDatas.level-1].costType, RoleCostData.self.upLVCost[(int)roleDatas.level-1].costNum);
			}
			//满级箭头设置
			if(!beMaxLv || !beHideUpLVBtn)
			{
				if(btnMaxLevelTF != null)
				{
					if(PanelSelectTank.bePanelActive())
					{
						btnMaxLevelTF.gameObject.SetActive(needSetFalse);
					}
					else
					{
						btnMaxLevelTF.gameObject.SetActive(true);
					}
				}
				if(costMaxLv)
				{
					costMaxLv.setShowBtn(RoleCostData.self.maxLevelCost.costType, (int)PaymentData.self.DicData[10].Price);
				}
				if(costMaxLv_KS)
				{
					costMaxLv_KS.setShowBtn(RoleCostData.self.maxLevelCost.costType, (int)PaymentData.self.DicData[10].Price);
				}
			}
			// repairTF
			if(PanelSelectTank.bePanelActive())
			{
				if(btnRepair != null)
				{
					btnRepair.gameObject.SetActive(!needSetFalse);
				}
			}
			else
			{
				if(btnRepair != null)
				{
					btnRepair.gameObject.SetActive(true);
				}
			}
			// Below MaxLevel, the hint dot, the breathing animator and the light are switched on,
			// and each is optional and null-checked.
			if((int)roleDatas.level < RoleCostData.self.MaxLevel)
			{
				if(upLVDianTF)
				{
					upLVDianTF.gameObject.SetActive(true);
				}
				if(upLVAniBreath)
				{
					upLVAniBreath.enabled = true;
				}
				if(upLVAniLight)
				{
					upLVAniLight.gameObject.SetActive(true);
				}
			}
			else
			{
				if(upLVDianTF)
				{
					upLVDianTF.gameObject.SetActive(false);
				}
				if(upLVAniBreath)
				{
					upLVAniBreath.enabled = false;
				}
				if(upLVAniLight)
				{
					upLVAniLight.gameObject.SetActive(false);
				}
			}
		}
	}
	//控制显示与否
	private void hideTransform()
	{
		if(btnUnLockTF != null)
		{
			btnUnLockTF.gameObject.SetActive(false);
		}
		if(btnUpdate != null)
		{
			btnUpdate.gameObject.SetActive(false);
		}
		if(btnMaxLevelTF != null)
		{
			btnMaxLevelTF.gameObject.SetActive(false);
		}
		if(btnRepair != null)
		{
			btnRepair.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// 相应函数
	/// </summary>
	private void updatePanelDetials()
	{
		if(PanelSelectTank.bePanelActive())
		{
			PanelSelectTank.self.showDetials(false);
		}
		if(PanelTankUpdate.bePanelActive())
		{
			PanelTankUpdate.self.showDetials(false);
		}
	}
	public void BtnLoadProperty()
	{
		// Acts only in the NOMAL camera state; it passes on whether selection came from the
		// chapter flow, then moves the camera in.
		if(PanelCarport.self.camerachange.cameraMoveType != CameraMoveType.NOMAL)
		{
			return;
		}
		PageLog pg = new PageLog(PageEnum.Page_Btn, "升级", LogmentPathEnum.Path_TankUpdate);
		Logment.self.setPageGoto(pg);
		PanelSelectTank.self.exitPanel();
		PanelTankUpdate.OpenPanel(PanelSelectTank.self.showSelectChapter);
		PanelCarport.self.setCameraMoveChange(CameraMoveType.MOVEIN, 0, null);
	}
	public void BtnUnLock()
	{
		// Relies on the fields stored by the last showBtn call. With enough debris, the unlock
		// happens locally by deducting debris and raising the role one level; otherwise, including
		// a debris role without enough, it goes through unLockGameRoleBuy with a refresh callback.
		if(roleCost.beUseDebris)
		{
			var rolesDebirs = roleType != RoleType.T_Tank ? Data.self.planeDebris[roleI] : Data.self.tankDebris[roleI];
			if(rolesDebirs >= roleCost.costDedirsNum)
			{
				Data.self.upateGameSaveData(roleCost.debrisType, -roleCost.costDedirsNum);
				Data.self.UpRoleLv(roleType, roleI, 1);
				updatePanelDetials();
				return;
			}
		}
		Data.self.unLockGameRoleBuy(roleType, roleI, delegate {	updatePanelDetials(); }, null);
	}
	public void BtnUpdateLV()
	{
		Data.self.upLVGameRoleBuy(roleType, roleI, false, delegate {updatePanelDetials();}, null);
	}
	public void BtnMaxLv()
	{
		Data.self.maxLVGameRoleBuy(roleType, roleI, delegate {updatePanelDetials();}, null);
	}
	public void BtnRepair()
	{
		PageLog pg = new PageLog(PageEnum.Page_Btn, "修复", LogmentPathEnum.Path_RepairTip);
		Logment.self.setPageGoto(pg);
		PanelRepairTips.OpenPanel(roleType, roleI);
	}
	//修复后界面刷新
	private void consumeRepair()
	{
		Data.self.SetSaveData();
		updatePanelDetials();
	}
}
