/*
 * Fills the seven-day reward grid from PanelSevenLogin.self.rewardDatas and the panel's static
 * progress, marks claimed days, and puts the selection frames on today's slot. PanelSevenLogin
 * calls showLogin with the claimed count each time it refreshes. After a claim it calls
 * ShowGetReward, which moves the highlight and check mark onto the claimed slot, plays a sound and
 * runs the given callback 1.5 s later.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class LoginReward : MonoBehaviour {
    public Transform selectDayTF;
    public Transform selectDayTF1;
    public Transform selectGetTF;
    public Transform getGouTF;
    public Transform[] loginsTF;
    public Transform[] daysTF;
    public Transform[] gousTF;
    public Text[] rewardNumsTX;

    public Transform sevenDayLogin_first;
    public Transform sevenDayLogin;
    /// <summary>
    /// Set by ShowGetReward and read by showDelay after its wait.
    /// </summary>
    System.Action rewardaction;

    void Start() {
        showRewardDatas();
    }
    void showRewardDatas() {
        selectGetTF.gameObject.SetActive(false);
        getGouTF.gameObject.SetActive(false);
        // Label i shows rewardDatas[i], so rewardDatas needs at least as many entries as
        // rewardNumsTX. Reward types other than Diamonds and Coins leave the label as it was.
        for (int i = 0; i < rewardNumsTX.Length; i++) {
            if (rewardNumsTX[i] == null) {
                continue;
            }
            int nums = PanelSevenLogin.self.rewardDatas[i].rewardNums;
            if (PanelSevenLogin.self.rewardDatas[i].rewardType == Constant.T_IitemType.Diamonds) {
                // Amount followed by the diamond suffix, e.g. 50 gives "50钻石".
                rewardNumsTX[i].text = nums + "钻石";
            }
            else if (PanelSevenLogin.self.rewardDatas[i].rewardType == Constant.T_IitemType.Coins) {
                // In the first week the last day shows the tank name (tankNamesStr[2]) instead of
                // an amount, because BtnReward unlocks that tank on day 7. Other days show the
                // coin amount.
                if (!PanelSevenLogin.beGetFirstSevenDay && i == rewardNumsTX.Length - 1) {
                    rewardNumsTX[i].text = Constant.self.tankNamesStr[2];
                }
                else {
                    rewardNumsTX[i].text = nums + "金币";
                }
            }
        }
        for (int i = 0; i < daysTF.Length; i++) {
            if (daysTF[i] == null) {
                continue;
            }
            // Child 1 is active only on the current reward day, child 0 on every other day. For
            // example, curRewardDayNum 3 switches daysTF[2]. When curRewardDayNum is 0, day 0 is
            // treated as current.
            if (i == PanelSevenLogin.curRewardDayNum - 1 || (i == 0 && PanelSevenLogin.curRewardDayNum == 0)) {
                daysTF[i].GetChild(0).gameObject.SetActive(false);
                daysTF[i].GetChild(1).gameObject.SetActive(true);
            }
            else {
                daysTF[i].GetChild(0).gameObject.SetActive(true);
                daysTF[i].GetChild(1).gameObject.SetActive(false);
            }
        }
        // beGetFirstSevenDay picks the header: the first-week header until the first week is
        // finished, the regular one afterwards.
        if (!PanelSevenLogin.beGetFirstSevenDay) {
            sevenDayLogin.gameObject.SetActive(false);
            sevenDayLogin_first.gameObject.SetActive(true);
        }
        else {
            sevenDayLogin.gameObject.SetActive(true);
            sevenDayLogin_first.gameObject.SetActive(false);
        }
    }

    public void showLogin(int index) {
        // index is the number of rewards already claimed, and that many leading check marks are
        // shown. For example, index 2 turns on gousTF[0] and gousTF[1].
        for (int i = 0; i < gousTF.Length; i++) {
            if (i < index) {
                gousTF[i].gameObject.SetActive(true);
            }
            else {
                gousTF[i].gameObject.SetActive(false);
            }
        }
        selectDayTF.gameObject.SetActive(false);
        selectDayTF1.gameObject.SetActive(false);
        // Slots before the current day are shadowed. The current slot gets both selection frames
        // if it has not been claimed today; if it has, it is shadowed as well.
        for (int i = 0; i < loginsTF.Length; i++) {
            if (i < PanelSevenLogin.curRewardDayNum - 1) {
                UiMgr.self.setShadowColor(loginsTF[i], true);
            }
            if (i == PanelSevenLogin.curRewardDayNum - 1) {
                if (PanelSevenLogin.saveGetLoginRewardDay != DateTime.Now.DayOfYear) {
                    selectDayTF.gameObject.SetActive(true);
                    selectDayTF1.gameObject.SetActive(true);
                    // Only x and y are copied from the slot, so each frame keeps its own z.
                    selectDayTF.position = new Vector3(loginsTF[i].position.x, loginsTF[i].position.y, selectDayTF.position.z);
                    selectDayTF1.position = new Vector3(loginsTF[i].position.x, loginsTF[i].position.y, selectDayTF1.position.z);
                }
                else {
                    UiMgr.self.setShadowColor(loginsTF[i], true);
                }
            }
        }
    }
    public void ShowGetReward(System.Action action, int index) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Login_Get);
        // index is the slot just claimed (PanelSevenLogin passes count − 1). Its own check mark is
        // hidden and getGouTF is placed over the same spot instead.
        gousTF[index].gameObject.SetActive(false);
        selectGetTF.gameObject.SetActive(true);
        getGouTF.gameObject.SetActive(true);
        selectGetTF.position = new Vector3(loginsTF[index].position.x, loginsTF[index].position.y,selectGetTF.position.z);
        getGouTF.position = new Vector3(loginsTF[index].position.x, loginsTF[index].position.y, getGouTF.position.z);
        rewardaction = action;
        StartCoroutine(showDelay());
    }
    /// <summary>
    /// PanelSevenLogin passes exitPanel as the callback, so the panel closes 1.5 s after the claim.
    /// </summary>
    IEnumerator showDelay() {
        yield return new WaitForSeconds(1.5f);
        if (rewardaction != null) {
            rewardaction();
        }
    }
}
