/*
 * Drives the action buttons for the selected tank: unlock (by price or by part count), level-up,
 * max level and repair, plus the level-up hint effects. showBtn reads Data.self.curPlayerI, its
 * saved level and the RoleCostData costs, hides every button, then shows the ones that apply.
 * showInitAni resets the position and replays a staggered reveal from the state showBtn stored, so
 * showBtn must run first; the button handlers also rely on it. Successful purchases refresh the
 * details of whichever of PanelSelectTank or PanelTankUpdate is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TanksBtnCntrl : MonoBehaviour {
    public RectTransform thisTF;

    public Transform btnUnLockTF;
    public ShowCostBtn btnUpdate;
    public Transform btnMaxLevelTF;
    public Transform btnRepair;

    public ShowCostBtn costUnLock;
    public ShowCostBtn costUnLock_KS;
    public ShowCostBtn costMaxLv;
    public ShowCostBtn costMaxLv_KS;

    public Transform unLockDebris;
    public Text unLockDebrisCost; //碎片数量；
    public Image unLockDebrisImg;
    //升级界面显示的动画系列；
    public Transform upLVDianTF;
    public Animator upLVAniBreath;
    public Transform upLVAniLight;

    private RoleCost roleCost;
    int curPlayer;  //当前坦克
    /// <summary>
    /// Saved level clamped to MaxLevel − 1 so it stays a valid index into upLVCost.
    /// </summary>
    int curPlayerLv;

    /// <summary>
    /// Set by showBtn and read by showInitAni.
    /// </summary>
    int btnType; //0:未解锁，1:已解锁；

    bool beHideUpLvBtn;

    Vector3 initPos;

    private void Awake() {
        // Captured once, so showInitAni can snap the panel back to where it started.
        initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
    }
    public void showInitAni() {
        thisTF.anchoredPosition3D = new Vector3(initPos.x, initPos.y, initPos.z);
        btnUnLockTF.gameObject.SetActive(false);
        btnUpdate.gameObject.SetActive(false);
        btnMaxLevelTF.gameObject.SetActive(false);
        // Since curPlayerLv is clamped below MaxLevel, the second branch runs for every unlocked
        // tank. The real max-level test is made inside showBtnAni.
        if (btnType == 0) {
            StartCoroutine(showBtnAni(true));
        }
        else if (curPlayerLv < RoleCostData.self.MaxLevel) {
            StartCoroutine(showBtnAni(false));
        }
    }
    IEnumerator showBtnAni(bool buy) {
        if (buy) {
            btnUnLockTF.gameObject.SetActive(true);
            yield return null;
        }
        else {
            // Shows level-up, then max-level 0.2 s later, when the tank is below max or hiding was
            // not requested. At max with hiding requested, nothing is shown.
            if (Data.self._savePlayers[curPlayer].level < RoleCostData.self.MaxLevel||!beHideUpLvBtn) {
                btnUpdate.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                btnMaxLevelTF.gameObject.SetActive(true);
            }
        }
    }

    public void showBtn(bool beHideUpLVBtn) {
        beHideUpLvBtn = beHideUpLVBtn;
        curPlayer = Data.self.curPlayerI;
        curPlayerLv = Data.self._savePlayers[curPlayer].level;
        // For example, with MaxLevel 10, a saved level 10 becomes 9.
        if (curPlayerLv >= RoleCostData.self.MaxLevel) {
            curPlayerLv = RoleCostData.self.MaxLevel - 1;
        }
        roleCost = RoleCostData.self.buyTankCost[curPlayer];
        hideTransform();
        if (curPlayerLv == 0) {                 //0:未解锁，1:已解锁；
            btnType = 0;
            btnUnLockTF.gameObject.SetActive(true);
            Constant.T_IitemType ct = roleCost.buyRoleCost.costType;
            // RMB prices come from PaymentData by SdkId and are cast to int, dropping any
            // fraction. Other currencies show costNum.
            if (ct == Constant.T_IitemType.RMB) {
                int id = RoleCostData.self.buyTankCost[curPlayer].buyRoleCost.SdkId;
                costUnLock.setShowBtn(ct, (int)PaymentData.self.DicData[id].Price);
                costUnLock_KS.setShowBtn(ct, (int)PaymentData.self.DicData[id].Price);
            }
            else {
                costUnLock.setShowBtn(ct, roleCost.buyRoleCost.costNum);
                costUnLock_KS.setShowBtn(ct, roleCost.buyRoleCost.costNum);
            }
            if (roleCost.beUseDebris) {
                unLockDebris.gameObject.SetActive(true);
                // Shows owned/needed parts, e.g. "(3/10          )".
                string str = "(" + Data.self.tankDebris[curPlayer] + "/" + roleCost.costDedirsNum + "          )";
                unLockDebrisCost.text = str;
                unLockDebrisImg.sprite = Constant.self.tankDebrisImg[curPlayer];
                // Once enough parts are owned, the price is replaced by the part count, shown with
                // the parts of tank index 2 (TTC) or, for any other index, of tank 3 (ZDC).
                if (Data.self.tankDebris[curPlayer] >= roleCost.costDedirsNum) {
                    costUnLock.setShowBtn((Constant.T_IitemType)(curPlayer == 2 ? (int)Constant.T_IitemType.Debris_Role1_3_TTC : (int)Constant.T_IitemType.Debris_Role1_4_ZDC), roleCost.costDedirsNum);
                    costUnLock_KS.setShowBtn((Constant.T_IitemType)(curPlayer == 2 ? (int)Constant.T_IitemType.Debris_Role1_3_TTC : (int)Constant.T_IitemType.Debris_Role1_4_ZDC), roleCost.costDedirsNum);
                }
            }
            else {
                unLockDebris.gameObject.SetActive(false);
            }
        }
        else {
            btnType = 1;
            unLockDebris.gameObject.SetActive(false);
            bool beHideRepair = false;
            bool hasMaxLv = Data.self._savePlayers[curPlayer].level < RoleCostData.self.MaxLevel ? false : true;
            // Repair is hidden when repair mode is on, HP is full and the tank is below max. The
            // non-short-circuit & gives the same result as && for these bools.
            if (AldeniaManager.self.beRepairBtn && Data.self._savePlayers[curPlayer].Hp >= Data.self._savePlayers[curPlayer].MaxHp & !hasMaxLv) {
                beHideRepair = true;
            }
            // Price is read from upLVCost at the clamped level.
            if (!hasMaxLv || !beHideUpLVBtn) {
                btnUpdate.gameObject.SetActive(true);
                btnUpdate.setShowBtn(RoleCostData.self.upLVCost[curPlayerLv].costType, RoleCostData.self.upLVCost[curPlayerLv].costNum);
            }
            if (!hasMaxLv || !beHideUpLVBtn) {
                if (btnMaxLevelTF != null) {
                    // In the tank select panel, the max-level button appears only when repair is
                    // hidden, so the two buttons alternate. In other panels it is always shown.
                    if (PanelSelectTank.bePanelActive()) {
                        btnMaxLevelTF.gameObject.SetActive(beHideRepair);
                    }
                    else {
                        btnMaxLevelTF.gameObject.SetActive(true);
                    }
                }
                // A Unity object tests false when it is unassigned.
                if (costMaxLv) {
                    costMaxLv.setShowBtn(RoleCostData.self.maxLevelCost.costType, (int)PaymentData.self.DicData[(int)PaymentEnum.SDKId_MaxLevel].Price);
                }
                if (costMaxLv_KS) {
                    costMaxLv_KS.setShowBtn(RoleCostData.self.maxLevelCost.costType, (int)PaymentData.self.DicData[(int)PaymentEnum.SDKId_MaxLevel].Price);
                }
            }

            // Mirrors the max-level rule, so in the select panel exactly one of repair and
            // max-level is visible.
            if (PanelSelectTank.bePanelActive()) {
                if (btnRepair != null) {
                    btnRepair.gameObject.SetActive(!beHideRepair);
                }
            }
            else {
                if (btnRepair != null) {
                    btnRepair.gameObject.SetActive(true);
                }
            }
            // Hint effects follow the real saved level, not the clamped one.
            if (Data.self._savePlayers[curPlayer].level < RoleCostData.self.MaxLevel) {
                if (upLVDianTF)
                    upLVDianTF.gameObject.SetActive(true);
                if (upLVAniBreath)
                    upLVAniBreath.enabled = true;
                if (upLVAniLight)
                    upLVAniLight.gameObject.SetActive(true);
            }
            else {
                if (upLVDianTF)
                    upLVDianTF.gameObject.SetActive(false);
                if (upLVAniBreath)
                    upLVAniBreath.enabled = false;
                if (upLVAniLight)
                    upLVAniLight.gameObject.SetActive(false);
            }
        }
    }
    void hideTransform() {
        if (btnUnLockTF != null) {
            btnUnLockTF.gameObject.SetActive(false);
        }
        if (btnUpdate != null) {
            btnUpdate.gameObject.SetActive(false);
        }
        if (btnMaxLevelTF != null) {
            btnMaxLevelTF.gameObject.SetActive(false);
        }
        if (btnRepair != null) {
            btnRepair.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes each panel that is active; both may be.
    /// </summary>
    void updatePanelDetials() {
        if (PanelSelectTank.bePanelActive()) {
            PanelSelectTank.self.showDetials(false);
        }
        if (PanelTankUpdate.bePanelActive()) {
            PanelTankUpdate.self.showDetials(false);
        }
    }
    public void BtnLoadProperty() {
        // Ignored while the camera is moving; only the NOMAL state passes.
        if (PanelCarport.self.camerachange.cameraMoveType != CameraMoveType.NOMAL)
            return;
        //Logment添加页面跳转1
        PageLog pl = new PageLog(PageEnum.Page_Btn, "升级", LogmentPathEnum.Path_TankUpdate);
        Logment.self.setPageGoto(pl);
        // Closes the select panel before opening the update panel with its chapter flag, then
        // moves the camera in.
        PanelSelectTank.self.exitPanel();
        PanelTankUpdate.OpenPanel(PanelSelectTank.self.showSelectChapter);
        PanelCarport.self.setCameraMoveChange(CameraMoveType.MOVEIN, 0, null);
    }

    public void BtnUnLock() {
        // With enough parts, it spends costDedirsNum of roleCost.debrisType and raises the level
        // by one directly. Otherwise it goes through the purchase flow, with an empty failure
        // callback. The part path uses the curPlayer stored by showBtn, so showBtn must have run
        // after the latest selection.
        if (roleCost.beUseDebris && Data.self.tankDebris[curPlayer] >= roleCost.costDedirsNum) {
            Data.self.upateGameSaveData(roleCost.debrisType, -roleCost.costDedirsNum);
            Data.self.UpRoleLv(RoleType.T_Tank, curPlayer, 1);
            updatePanelDetials();
        }
        else {
            Data.self.unLockGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, () => {
                updatePanelDetials();
            }, () => { });
        }
    }
    public void BtnUpdateLV() {
        Data.self.upLVGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, false, () => {
            updatePanelDetials();
        }, () => { });
    }
    public void BtnMaxLv() {
        Data.self.maxLVGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, () => {
            updatePanelDetials();
        }, () => { });
    }
    public void BtnRepair() {
        //Logment添加页面跳转1
        PageLog pl = new PageLog(PageEnum.Page_Btn, "修复", LogmentPathEnum.Path_RepairTip);
        Logment.self.setPageGoto(pl);
        PanelRepairTips.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI);
    }
    /// <summary>
    /// Saves through Data, then refreshes the active panel's details.
    /// </summary>
    void consumeRepair() {
        Data.self.SetSaveData();
        updatePanelDetials();
    }
}
