/*
 * Shows and hides the three buttons of the seven-day login panel. Awake hides all of them.
 * ShowBtnAni picks either the claim button or the already-claimed button from PanelSevenLogin's
 * saved reward count and day, then a coroutine reveals the VIP button 0.25 s later.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoginInAni : MonoBehaviour {
    public Transform btnReward;
    public Transform btnGetAlready;
    public Transform btnVip;

    void Awake() {
        hideTransform();
    }


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void hideTransform() {
        if (btnReward != null) {
            btnReward.gameObject.SetActive(false);
        }
        if (btnVip != null) {
            btnVip.gameObject.SetActive(false);
        }
        if (btnGetAlready != null) {
            btnGetAlready.gameObject.SetActive(false);
        }
    }
    public void ShowBtnAni() {
        // The reward counts as claimed when all 7 are taken, or when a nonzero count was last
        // saved on today's DayOfYear. For example, count 3 saved today shows btnGetAlready. Count
        // 0 with a matching day still shows btnReward.
        if (PanelSevenLogin.saveGetLoginRewardNum >= 7 || (PanelSevenLogin.saveGetLoginRewardDay == DateTime.Now.DayOfYear && PanelSevenLogin.saveGetLoginRewardNum != 0)) {
            btnReward.gameObject.SetActive(false);
            btnGetAlready.gameObject.SetActive(true);
        }
        else {
            btnReward.gameObject.SetActive(true);
            btnGetAlready.gameObject.SetActive(false);
        }
        StartCoroutine(showBtn1());
    }
    IEnumerator showBtn1() {
        yield return new WaitForSeconds(0.25f);
        btnVip.gameObject.SetActive(true);
    }
}
