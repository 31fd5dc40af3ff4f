/*
 * Sets up the plane panel's buttons for the selected follower plane. At level 0 it offers unlock,
 * with a price or pieces, and once the plane is owned it offers upgrade, max-level and repair
 * buttons. showBtn reads the save data and caches the plane index, clamped level, cost entry and
 * button mode. showInitAni, the coroutine and the button handlers reuse those values, so showBtn
 * must run first. The handlers start purchases through Data and, on success, refresh whichever
 * plane panel is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlaneBtnContrl : MonoBehaviour {

	public RectTransform thisTF;
	public Transform btnUnLockTF;
	public ShowCostBtn btnUpdate;

	private RoleCost roleCost;

	public Transform btnMaxLevelTF;
	public Transform btnRepair;

	public ShowCostBtn costUnLock;
	public ShowCostBtn costUnLock_KS;
	public ShowCostBtn costMaxLv;
	public ShowCostBtn costMaxLv_KS;

	public Transform unLockDebris;
	public Text unLockDebrisCost;
	public Image unLockDebrisImg;

	private int curFollowC;
	private int curFollowCLv;

	public Transform upLVDianTF;
	public Animator upLVAniBreath;
	public Transform upLVAniLight;

	private Vector3 initPos;

	private int btnType;
	private bool beHideUpLvBtn;

	void Awake(){
		
		// This start position in the parent rectangle is restored by every showInitAni.
		initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
	}

	public void showInitAni(){

		thisTF.anchoredPosition3D = new Vector3(initPos.x, initPos.y, initPos.z);

		btnUnLockTF.gameObject.SetActive(false);
		btnUpdate.gameObject.SetActive(false);
		btnMaxLevelTF.gameObject.SetActive(false);

		// btnType 0 is unlock mode, which showBtn sets when the level is 0.
		if(btnType == 0){
			StartCoroutine(showBtnAni(true));
		
		}else{

			if(curFollowCLv < RoleCostData.self.MaxLevel){
				StartCoroutine(showBtnAni(false));
			}
		}
	}
	
	IEnumerator showBtnAni(bool buy){
		if(buy){//解锁
			btnUnLockTF.gameObject.SetActive(true);
			// The unlock button appears after one frame.
			yield return null;
	
		}else{//升级
			// The upgrade button shows first and the max-level button 0.2 seconds later. Both are
			// skipped when the plane is at MaxLevel and hiding was requested.
			if(Data.self._saveFollowC[curFollowC].level < RoleCostData.self.MaxLevel || !beHideUpLvBtn){
				btnUpdate.gameObject.SetActive(true);
				
				yield return new WaitForSeconds(0.2f);
				btnMaxLevelTF.gameObject.SetActive(true);
			}
		}
	}

	public void showBtn(bool beHideUpLVBtn){
		beHideUpLvBtn = beHideUpLVBtn;

		curFollowC = Data.self.curFollowCI;
	
		// The level is clamped to MaxLevel - 1 so it stays a valid upLVCost index; for example,
		// MaxLevel 10 and a saved level of 10 give 9. The max-level checks below read the
		// unclamped save instead.
		curFollowCLv = Data.self._saveFollowC[curFollowC].level;

		if(curFollowCLv >= RoleCostData.self.MaxLevel){
			curFollowCLv = RoleCostData.self.MaxLevel - 1;
		}

		roleCost = RoleCostData.self.buyPlaneCost[curFollowC];

		hideTransform();

		if(curFollowCLv == 0){//解锁
			btnType = 0;

			btnUnLockTF.gameObject.SetActive(true);

			Constant.T_IitemType roleType = RoleCostData.self.buyPlaneCost[curFollowC].buyRoleCost.costType;

			if(roleType == Constant.T_IitemType.RMB){

				// Real-money prices come from the payment table by SdkId, cast to int; other
				// currencies use costNum.
				int ChargeId = RoleCostData.self.buyPlaneCost[curFollowC].buyRoleCost.SdkId;
				
				costUnLock.setShowBtn(roleType, (int)PaymentData.self.DicData[ChargeId].Price);
				costUnLock_KS.setShowBtn(roleType, (int)PaymentData.self.DicData[ChargeId].Price);
			}else{
				costUnLock.setShowBtn(roleType, RoleCostData.self.buyPlaneCost[curFollowC].buyRoleCost.costNum);
				
				costUnLock_KS.setShowBtn(roleType, RoleCostData.self.buyPlaneCost[curFollowC].buyRoleCost.costNum);
			}

			if(roleCost.beUseDebris){//使用碎片
				unLockDebris.gameObject.SetActive(true);

				// The text shows owned pieces over needed pieces; for example, owning 3 of 20
				// gives "(3/20" followed by spaces and ")".
				string num = "(" + Data.self.planeDebris[curFollowC] + "/" + roleCost.costDedirsNum + "          )";
				unLockDebrisCost.text = num;
				unLockDebrisImg.sprite = Constant.self.planeDebrisImg[curFollowC];

				// With enough pieces the cost labels switch to pieces; plane index 2 uses
				// Debris_Role2_3_ZCJ, every other index Debris_Role2_4_WLJ.
				if(Data.self.planeDebris[curFollowC] >= roleCost.costDedirsNum){
					costUnLock.setShowBtn((curFollowC == 2 ? Constant.T_IitemType.Debris_Role2_3_ZCJ : Constant.T_IitemType.Debris_Role2_4_WLJ), roleCost.costDedirsNum);
					
					costUnLock_KS.setShowBtn((curFollowC == 2 ? Constant.T_IitemType.Debris_Role2_3_ZCJ : Constant.T_IitemType.Debris_Role2_4_WLJ), roleCost.costDedirsNum);
				}

			}else{
				unLockDebris.gameObject.SetActive(false);
			}

		}else{//升级
			btnType = 1;

			unLockDebris.gameObject.SetActive(false);

			bool beHideRepairBtn = false;

			// beMaxLevel uses the unclamped level, so it is true at MaxLevel even though
			// curFollowCLv is not.
			bool beMaxLevel = Data.self._saveFollowC[curFollowC].level >= RoleCostData.self.MaxLevel;

			// Repair is hidden only when the repair flag is on, HP is full and the plane is below
			// max level.
			if (AldeniaManager.self.beRepairBtn 
			    && Data.self._saveFollowC[curFollowC].Hp >= Data.self._saveFollowC[curFollowC].MaxHp && !beMaxLevel) {

				beHideRepairBtn = true;
			}

			if(!beMaxLevel || !beHideUpLVBtn){
				btnUpdate.gameObject.SetActive(true);

				btnUpdate.setShowBtn(RoleCostData.self.upLVCost[curFollowCLv].costType, 
				                     RoleCostData.self.upLVCost[curFollowCLv].costNum);
			}

			// In the select panel the max-level button shows only when repair is hidden, so
			// exactly one of the two appears; elsewhere it always shows. Its price is the price of
			// payment entry 10.
			if(!beMaxLevel || !beHideUpLVBtn){//未满级
			
				if(btnMaxLevelTF != null){
					if(PanelSelectPlane.bePanelActive()){
						btnMaxLevelTF.gameObject.SetActive(beHideRepairBtn);
					}else{
						btnMaxLevelTF.gameObject.SetActive(true);
					}
				}

				if(costMaxLv){
					costMaxLv.setShowBtn(RoleCostData.self.maxLevelCost.costType, 
					                     (int)PaymentData.self.DicData[10].Price);
				}
				if(costMaxLv_KS){
					costMaxLv_KS.setShowBtn(RoleCostData.self.maxLevelCost.costType, 
					                        (int)PaymentData.self.DicData[10].Price);
				}
			}
		
			if(PanelSelectPlane.bePanelActive()){
				if(this.btnRepair != null){
					btnRepair.gameObject.SetActive(!beHideRepairBtn);
				}

			}else if(this.btnRepair != null){
				btnRepair.gameObject.SetActive(true);
			}

			// The upgrade hint dot and its animations show only below max level.
			if(Data.self._saveFollowC[curFollowC].level < RoleCostData.self.MaxLevel){

				if(upLVDianTF){
					upLVDianTF.gameObject.SetActive(true);
				}
				if(upLVAniBreath){
					upLVAniBreath.enabled = true;
				}
				if(upLVAniLight){
					upLVAniLight.gameObject.SetActive(true);
				}

			}else{

				if(upLVDianTF){
					upLVDianTF.gameObject.SetActive(false);
				}
				if(upLVAniBreath){
					upLVAniBreath.enabled = false;
				}
				if(upLVAniLight){
					upLVAniLight.gameObject.SetActive(false);
				}
			}
		}
	}

	void hideTransform(){
		if(this.btnUnLockTF != null){
			btnUnLockTF.gameObject.SetActive(false);
		}
		if(this.btnUpdate != null){
			btnUpdate.gameObject.SetActive(false);
		}
		if(this.btnMaxLevelTF != null){
			btnMaxLevelTF.gameObject.SetActive(false);
		}
		if(this.btnRepair != null){
			btnRepair.gameObject.SetActive(false);
		}
	}

	void updatePanelDetials(){
		if(PanelSelectPlane.bePanelActive()){
			PanelSelectPlane.self.showDetials(false);
		}
		if(PanelPlaneUpdate.bePanelActive()){
			PanelPlaneUpdate.self.showDetials(false);
		}
	}

	public void BtnLoadProperty(){
		// Ignored unless the camera is in its normal state, so a tap during a camera move does
		// nothing.
		if(PanelCarport.self.camerachange.cameraMoveType != CameraMoveType.NOMAL){
			return;
		}

		PageLog logPage = new PageLog(PageEnum.Page_Btn, "升级", LogmentPathEnum.Path_PlaneUpdate);
		Logment.self.setPageGoto(logPage);


		PanelSelectPlane.self.exitPanel();
		PanelPlaneUpdate.OpenPanel(PanelSelectPlane.self.showSelectChapter);

		PanelCarport.self.setCameraMoveChange(CameraMoveType.MOVEIN, 0, null);
	}

	public void BtnUnLock(){

		// With enough pieces, the pieces are deducted and UpRoleLv is called with 1, with no
		// purchase. Otherwise the purchase flow runs and refreshes the panel only on success.
		if(roleCost.beUseDebris && Data.self.planeDebris[curFollowC] >= roleCost.costDedirsNum){
			Data.self.upateGameSaveData(roleCost.debrisType, -roleCost.costDedirsNum);
			Data.self.UpRoleLv(RoleType.T_Plane, curFollowC, 1);

			updatePanelDetials();
	
			return;
		}

		Data.self.unLockGameRoleBuy(RoleType.T_Plane, curFollowC, delegate() {

			updatePanelDetials();

		}, delegate() {
			
		});
	}

	public void BtnUpdateLV(){

		// Uses the plane cached by showBtn; only the success callback refreshes the panel.
		Data.self.upLVGameRoleBuy(RoleType.T_Plane, curFollowC, false, delegate() {
			
			updatePanelDetials();
			
		}, delegate() {
			
		});
	}

	public void BtnMaxLevel(){
		Data.self.maxLVGameRoleBuy(RoleType.T_Plane, curFollowC, delegate() {
			
			updatePanelDetials();
			
		}, delegate() {
			
		});
	}

	public void BtnRepair(){
		PageLog logPage = new PageLog(PageEnum.Page_Btn, "修复", LogmentPathEnum.Path_RepairTip);
		Logment.self.setPageGoto(logPage);

		// Unlike the other handlers, repair reads the current plane from Data instead of the
		// cached index.
		PanelRepairTips.OpenPanel(RoleType.T_Plane, Data.self.curFollowCI);
	}

	void consumeRepair(){

		Data.self.SetSaveData();
		updatePanelDetials();
	}
}
