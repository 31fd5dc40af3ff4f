/*
 * Shows a role level-up tip with a sound and watches its animator. A callback registered through
 * CheckAni runs on every Update in which the tip's animation has played through or the parent
 * object is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTips : MonoBehaviour {
    private System.Action checkAction;

    //tank10 roleUpLv
    public Transform Tip_roleUpLvTF;
    public Animator ani_roleUpLv;
    AnimatorStateInfo stateinfo_roleUpLv;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        updateRoleUpLvAni();

        //主界面有个界面打开时 关闭动画
        if (!transform.parent.gameObject.activeSelf && checkAction != null) {
            // checkAction is never cleared here, so it runs on each frame for as long as the
            // parent stays inactive.
            checkAction();
        }
    }

    public void CheckAni(System.Action checkAction) {
        this.checkAction = checkAction;
    }

    #region Tip_roleUpLv
    //tank10 roleUpLv
    public void showRoleUpLv() {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);
        Tip_roleUpLvTF.gameObject.SetActive(true);
    }
    void updateRoleUpLvAni() {
        if (!Tip_roleUpLvTF.gameObject.activeSelf) {
            return;
        }
        stateinfo_roleUpLv = ani_roleUpLv.GetCurrentAnimatorStateInfo(0);
        // A normalizedTime of 1 or more means layer 0's current state has played through once;
        // from then on the callback fires every frame while the tip stays active.
        if (stateinfo_roleUpLv.normalizedTime >= 1) {
            if (checkAction != null) {
                checkAction();
            }
        }
    }
    #endregion
}
