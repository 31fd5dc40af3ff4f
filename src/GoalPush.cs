/*
 * Chooses whether the recommendation area shows a tank or a plane, lets two buttons switch between
 * them, and keeps two selection markers in step with PushRoleShow.roleType. OnEnable only sets the
 * type; showPushDetails draws it.
 */
using UnityEngine;
public class GoalPush : MonoBehaviour {
    public Transform selectrole1;
    public Transform selectrole2;
    public PushRoleShow pushRoleShow;

    void OnEnable()
    {
        // The default is a plane when the 1-based chapter number is a multiple of three. For
        // example, selectChapterI 2 gives 3 % 3 == 0, a plane, and selectChapterI 3 gives 4 % 3 ==
        // 1, a tank.
        if ((Data.self.selectChapterI + 1) % 3 == 0)
            pushRoleShow.roleType = RoleType.T_Plane;
        else pushRoleShow.roleType = RoleType.T_Tank;
    }

    public void showPushDetails()
    {
        pushRoleShow.showDetials();
        selectrole1.gameObject.SetActive(pushRoleShow.roleType == RoleType.T_Tank);
        selectrole2.gameObject.SetActive(pushRoleShow.roleType == RoleType.T_Plane);
    }

    public void BtnRole1()
    {
        //坦克
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        selectrole1.gameObject.SetActive(true);
        selectrole2.gameObject.SetActive(false);
        setRoleType(RoleType.T_Tank);
    }
    public void BtnRole2()
    {//飞机
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        selectrole1.gameObject.SetActive(false);
        selectrole2.gameObject.SetActive(true);
        setRoleType(RoleType.T_Plane);
    }

    /// <summary>
    /// Both buttons end up here, so every type change also redraws the details and the markers.
    /// </summary>
    public void setRoleType(RoleType type)
    {
        this.pushRoleShow.roleType = type;
        showPushDetails();
    }
}
