/*
 * Chooses which single action button the result screen shows for one tank or plane. It shows
 * unlock when the saved level is 0 or less, upgrade when the level is below RoleCostData's
 * MaxLevel, and repair otherwise. showSettleBtn stores the role type and index that updateBtn and
 * the button handlers reuse, so it must run first. Unlock prices come from the payment table for
 * RMB costs and from the role's cost entry for other currencies.
 */
using UnityEngine;

public class SettleBtnContrl : MonoBehaviour {
	public Transform btnUnLockTF;
	public Transform btnUpLvTF;
	public Transform btnRepairTF;
	public ShowCostBtn costUnLock,costUnLock_KS;

	RoleType roleType;
	int roleI;
	bool success;

	public void showSettleBtn(RoleType roleType,int roleI,bool success){
		this.success=success;
		this.roleType=roleType;
		this.roleI=roleI;
		hideBtn ();
		// roleType picks the save and cost arrays: tanks use _savePlayers and buyTankCost, any
		// other type uses _saveFollowC and buyPlaneCost, so roleI must be valid in the chosen
		// pair.
		Data.SavePlayer savePlayer = roleType == RoleType.T_Tank ? Data.self._savePlayers [roleI] : Data.self._saveFollowC [roleI];
		RoleCost roleCost = roleType == RoleType.T_Tank ? RoleCostData.self.buyTankCost [roleI] : RoleCostData.self.buyPlaneCost [roleI];
		if (savePlayer.level <= 0) {
			if (btnUnLockTF) {
				btnUnLockTF.gameObject.SetActive (true);
			}
			if (roleCost.buyRoleCost.costType == Constant.T_IitemType.RMB) {
				// RMB prices are floats in the payment table and are truncated for display, so
				// 6.99 shows as 6.
				int price=(int)PaymentData.self.DicData[roleCost.buyRoleCost.SdkId].Price;
				if (costUnLock) {
					costUnLock.setShowBtn (roleCost.buyRoleCost.costType, price);
				}
				if (costUnLock_KS) {
					costUnLock_KS.setShowBtn (roleCost.buyRoleCost.costType, price);
				}
			} else {
				if (costUnLock) {
					costUnLock.setShowBtn (roleCost.buyRoleCost.costType, roleCost.buyRoleCost.costNum);
				}
				if (costUnLock_KS) {
					costUnLock_KS.setShowBtn (roleCost.buyRoleCost.costType, roleCost.buyRoleCost.costNum);
				}
			}
		} else if (savePlayer.level < RoleCostData.self.MaxLevel) {
			if (btnUpLvTF) {
				btnUpLvTF.gameObject.SetActive (true);
			}
		} else {
			if (btnRepairTF) {
				btnRepairTF.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Repeats the selection in showSettleBtn with the stored role, so the buttons can be refreshed
	/// after a level change without passing arguments again.
	/// </summary>
	public void updateBtn(){
		hideBtn ();
		Data.SavePlayer savePlayer = roleType == RoleType.T_Tank ? Data.self._savePlayers [roleI] : Data.self._saveFollowC [roleI];
		RoleCost roleCost = roleType == RoleType.T_Tank ? RoleCostData.self.buyTankCost [roleI] : RoleCostData.self.buyPlaneCost [roleI];
		if (savePlayer.level <= 0) {
			if (btnUnLockTF) {
				btnUnLockTF.gameObject.SetActive (true);
			}
			if (roleCost.buyRoleCost.costType == Constant.T_IitemType.RMB) {
				int price=(int)PaymentData.self.DicData[roleCost.buyRoleCost.SdkId].Price;
				if (costUnLock) {
					costUnLock.setShowBtn (roleCost.buyRoleCost.costType, price);
				}
				if (costUnLock_KS) {
					costUnLock_KS.setShowBtn (roleCost.buyRoleCost.costType, price);
				}
			} else {
				if (costUnLock) {
					costUnLock.setShowBtn (roleCost.buyRoleCost.costType, roleCost.buyRoleCost.costNum);
				}
				if (costUnLock_KS) {
					costUnLock_KS.setShowBtn (roleCost.buyRoleCost.costType, roleCost.buyRoleCost.costNum);
				}
			}
		} else if (savePlayer.level < RoleCostData.self.MaxLevel) {
			if (btnUpLvTF) {
				btnUpLvTF.gameObject.SetActive (true);
			}
		} else {
			if (btnRepairTF) {
				btnRepairTF.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Each button reference is optional; missing ones are skipped.
	/// </summary>
	void hideBtn(){
		if (btnUnLockTF) {
			btnUnLockTF.gameObject.SetActive (false);
		}
		if (btnUpLvTF) {
			btnUpLvTF.gameObject.SetActive (false);
		}
		if (btnRepairTF) {
			btnRepairTF.gameObject.SetActive (false);
		}
	}

	public void BtnUnLock(){
		// On a successful purchase the buttons are rebuilt, and the current tank or plane index
		// moves up to this role if the role's index is higher; the failure callback does nothing.
		Data.self.unLockGameRoleBuy (roleType, roleI, () => {
			showSettleBtn(roleType,roleI,success);
			if (roleType == RoleType.T_Tank && roleI > Data.self.curPlayerI) {
				Data.self.curPlayerI = roleI;
			}
			if (roleType == RoleType.T_Plane && roleI > Data.self.curFollowCI) {
				Data.self.curFollowCI = roleI;
			}
		}, () => {
		});
	}

	public void BtnUpdateLv(){
		PageLog pageLog=new PageLog(PageEnum.Page_Btn,"升级",LogmentPathEnum.Path_Update);
		Logment.self.setPageGoto(pageLog);	
		PanelUpdate.OpenPanel (roleType, roleI,false);
	}

	public void BtnRepair(){
		PageLog pageLog=new PageLog(PageEnum.Page_Btn,"修复",LogmentPathEnum.Path_RepairTip);
		Logment.self.setPageGoto(pageLog);	
		PanelRepairTips.OpenPanel (roleType, roleI);
	}

}
