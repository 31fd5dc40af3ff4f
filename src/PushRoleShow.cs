/*
 * Shows one recommended role of the current roleType. It picks an index, shows the tank or plane
 * viewer for it, then passes the type and index to pushBtnContrl and SortCompent. roleType must be
 * set before showDetials runs; GoalPush sets it.
 */
using UnityEngine;
using UnityEngine.UI;
public class PushRoleShow : MonoBehaviour {
    public ShowTanks tankTF;
    public ShowPlanes planeTF;
    public pushBtnContrl pushBtnContrl;
    public SortCompent sortTF;

    /// <summary>
    /// Set at runtime only and not stored in the scene.
    /// </summary>
    [System.NonSerialized] public RoleType roleType;
    [System.NonSerialized] public int roleI;
    
    public void showDetials()
    {
        hideRoles();//先关了
        // Returns -1 when no role qualifies, or when the type is neither tank nor plane.
        roleI = getPuahRoleType(roleType);

        if (roleType == RoleType.T_Tank)
        {
            // The picked role is used only when one exists and AldeniaManager.self.bePopRole is
            // set; otherwise the currently equipped index is shown.
            if (roleI == -1 || !AldeniaManager.self.bePopRole)
            {//检查最新解锁 没有boss关则不更改
                roleI = Data.self.curPlayerI;
            }
            tankTF.gameObject.SetActive(true);
            tankTF.showTanks(roleI);
        }
        else
        {
            if (roleI == -1 || !AldeniaManager.self.bePopRole)
            {//检查最新解锁 没有boss关则不更改
                roleI = Data.self.curFollowCI;
            }
            planeTF.gameObject.SetActive(true);
            planeTF.showPlanes(roleI);
        }
        pushBtnContrl.showDetials(roleType, roleI);
        sortTF.showSort(roleType, roleI);
    }

    /// <summary>
    /// 隐藏角色
    /// </summary>
    void hideRoles()
    {
        tankTF.gameObject.SetActive(false);
        planeTF.gameObject.SetActive(false);
    }

    /// <summary>
    /// 根据类型获取要推荐的坦克参数
    /// </summary>
    int getPuahRoleType(RoleType type)
    {
        if (type == RoleType.T_Tank)
        {
            return getPushTank();
        }
        else if (type == RoleType.T_Plane)
        {
            return getPushPlane();
        }
        return -1;
    }

    /// <summary>
    /// 推荐坦克
    /// </summary>
    int getPushTank()
    {
        // Scans from the last tank down. The highest-index locked tank (level 0 or less) wins. If
        // none is locked, the highest-index tank below MaxLevel wins. If every tank is maxed, the
        // result is -1. For example, levels {3, 0, 0} give 2, and levels {5, 2, 5} with MaxLevel 5
        // give 1.
        for (int i = Data.self._savePlayers.Length-1; i >= 0; i--)
        {
            if (Data.self._savePlayers[i].level <= 0)
            {
                return i;
            }
        }
        for (int i = Data.self._savePlayers.Length - 1; i >= 0; i--)
        {
            if (Data.self._savePlayers[i].level < RoleCostData.self.MaxLevel)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 推荐战机
    /// </summary>
    int getPushPlane()
    {
        // The same search as getPushTank, run over the plane saves.
        for (int i = Data.self._saveFollowC.Length-1; i >= 0; i--)
        {
            if (Data.self._saveFollowC[i].level <= 0)
            {
                return i;
            }
        }
        for (int i = Data.self._saveFollowC.Length - 1; i >= 0; i--)
        {
            if (Data.self._saveFollowC[i].level < RoleCostData.self.MaxLevel)
            {
                return i;
            }
        }
        return -1;
    }
}
