/*
 * Shows one action button for a role, chosen by its saved level: unlock, upgrade or repair. It
 * fills in the unlock price and runs the chosen action. showDetials stores the type and index that
 * the handlers use later, so it must run before any of them. A successful unlock may raise the
 * equipped index, saves, then redraws through GoalPush.
 */
using UnityEngine;

public class pushBtnContrl : MonoBehaviour {

    public GoalPush goalPush;

    public Transform btnUnLockTF;
    public Transform btnUpLvTF;
    public Transform btnRepairTF;

    public ShowCostBtn costUnLock;
    public ShowCostBtn costUnLock_KS;

    /// <summary>
    /// Stored by showDetials for the button handlers. After showDetials, roleI is never -1.
    /// </summary>
    RoleType roleType;
    int roleI;
    int showType;

    public void showDetials(RoleType roleType,int roleI)
    {
        hideBtn();
        this.roleType = roleType;
        // An index of -1 falls back to the equipped tank or plane.
        if (roleI == -1)
        {
            if (roleType == RoleType.T_Tank)
            {
                this.roleI = Data.self.curPlayerI;
            }
            else
            {
                this.roleI = Data.self.curFollowCI;
            }
        }
        else
        {
            this.roleI = roleI;
        }

        //检测解锁状态
        Data.SavePlayer role;
        // Tank and plane saves are both read as Data.SavePlayer.
        if (roleType == RoleType.T_Tank)
        {
            role = Data.self._savePlayers[this.roleI];
        }
        else
        {
            role = Data.self._saveFollowC[this.roleI];
        }
        CostDatas buyCostDatas = new CostDatas();
        // Both cost tables are indexed by the same roleI, so each needs an entry for every role
        // index.
        if (roleType == RoleType.T_Tank)
        {
            buyCostDatas = RoleCostData.self.buyTankCost[this.roleI].buyRoleCost;
        }
        else
        {
            buyCostDatas = RoleCostData.self.buyPlaneCost[this.roleI].buyRoleCost;
        }

        // Level 0 or less shows unlock, a level below MaxLevel shows upgrade, and MaxLevel or
        // above shows repair.
        if (role.level <= 0)
        {
            btnUnLockTF.gameObject.SetActive(true);
            // For RMB costs, the payment table's Price for SdkId is cast to int, dropping any
            // fraction (6.99 shows as 6). Other cost types show costNum. Both cost widgets always
            // get the same value.
            if (buyCostDatas.costType == Constant.T_IitemType.RMB)
            {
                int resultInt = (int)PaymentData.self.DicData[buyCostDatas.SdkId].Price;
                costUnLock.setShowBtn(buyCostDatas.costType, resultInt);
                costUnLock_KS.setShowBtn(buyCostDatas.costType, resultInt);
            }
            else
            {
                costUnLock.setShowBtn(buyCostDatas.costType, buyCostDatas.costNum);
                costUnLock_KS.setShowBtn(buyCostDatas.costType, buyCostDatas.costNum);
            }
        }
        else if (role.level < RoleCostData.self.MaxLevel)
        {
            btnUpLvTF.gameObject.SetActive(true);
        }
        else
        {
            CostDatas repairCostData = RoleCostData.self.getRepairCost(0);
            btnRepairTF.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏全部按钮
    /// </summary>
    void hideBtn()
    {
        btnUnLockTF.gameObject.SetActive(false);
        btnUpLvTF.gameObject.SetActive(false);
        btnRepairTF.gameObject.SetActive(false);
    }

    #region 按钮

    public void BtnUnLock()
    {
        // Only the success callback does anything; the failure callback is empty.
        Data.self.unLockGameRoleBuy(roleType,roleI,()=> { BuyRoleBack(); },()=> { });
    }

    public void BtnUpLv()
    {
        PageLog page = new PageLog(PageEnum.Page_Change, "升级", LogmentPathEnum.Path_Update);
        Logment.self.setPageGoto(page);
        PanelUpdate.OpenPanel(roleType, roleI,false);
        
    }

    public void BtnRepair()
    {
        PageLog page = new PageLog(PageEnum.Page_Btn, "修复", LogmentPathEnum.Path_RepairTip);
        Logment.self.setPageGoto(page);
        PanelRepairTips.OpenPanel(roleType, roleI);
    }

    /// <summary>
    /// The equipped index moves up only when the unlocked role's index is higher. For example,
    /// curPlayerI 1 with roleI 3 becomes 3, while roleI 0 leaves it at 1. The change is saved, then
    /// the recommendation is redrawn.
    /// </summary>
    public void BuyRoleBack()
    {
        if(roleType == RoleType.T_Tank)
        {
            if(roleI> Data.self.curPlayerI)
            {
                Data.self.curPlayerI = roleI;
            }
        }
        if (roleType == RoleType.T_Plane)
        {
            if (roleI > Data.self.curFollowCI)
            {
                Data.self.curFollowCI = roleI;
            }
        }
        Data.self.SetSaveData();
        goalPush.showPushDetails();
    }

    #endregion
}
