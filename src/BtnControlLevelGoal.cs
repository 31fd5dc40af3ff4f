/*
 * Routes clicks from five level-goal buttons to one handler, which tells them apart by comparing
 * the clicked GameObject. It forwards each click either to the level-goal panel or to the button
 * controller reached through panelLevelGoal.goalPush.pushRoleShow. Start must run before any click
 * is handled, because that is where each button gets its listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlLevelGoal : MonoBehaviour {

    public PanelLevelGoal panelLevelGoal;

    public Button btnStart;
    public Button btnBack;
    public Button btnUnLock;
    public Button btnUpLv;
    public Button btnRepair;

    // Use this for initialization
    void Start () {
        // All five buttons share OnButtonClick, so adding a button means assigning it here and
        // also adding a comparison there.
        EventTriggerListener.Get(btnStart.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnUpLv.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnRepair.gameObject).onClick = OnButtonClick;
    }
	
	// Update is called once per frame
	void Update () {

    }

    void OnButtonClick(GameObject go)
    {
        if (go == btnStart.gameObject)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            panelLevelGoal.BtnStart(true, true);
        }
        else
        {
            // Every click other than start plays the back sound before dispatch, including a click
            // from an object that matches none of the buttons.
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnBack.gameObject)
            {
                panelLevelGoal.BtnBack();
            }
            else if (go == btnUnLock.gameObject)
            {
                panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnUnLock();
            }
            else if (go == btnRepair.gameObject)
            {
                panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnRepair();
            }
            else if (go == btnUpLv.gameObject)
            {
                panelLevelGoal.goalPush.pushRoleShow.pushBtnContrl.BtnUpLv();
            }
        }
    }
}
