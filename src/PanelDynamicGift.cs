/*
 * Drives a limited-offer popup that shows a shrinking stock count and a countdown, and sells a VIP
 * bundle. The stock count and the countdown start time are kept in PlayerPrefs, so they carry over
 * between openings. OnEnable reloads them and Update advances both every frame. When opened from a
 * won game the panel pauses time, and closing it resumes time and continues to the chapter-end
 * story or the success panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelDynamicGift : PanelBase {
    private const string panelName = "PanelGiftSpecial11";
    public static PanelDynamicGift self;
    public Button btnBack;
    public Button btnVIP_YG;
    public Button btnVIP_KS;
    public Text lastBuyNumTX;

    public float minDelayTM;
    public float maxDelayTM;
    public int minReduceNum;
    public int maxReduceNum;
    public Transform lastBuyNumTF;


    public Text limitTimeTX;
    public int LimitMinute;

    /// <summary>
    /// Set by openPanel; it decides whether exitPanel unpauses and chains to the end-of-chapter
    /// screens.
    /// </summary>
    bool beGameSuccessPop;

    int lastBuyNums;

    float updateLastTM;
    float delayLastTM;

    int limitTM;
    string startLimitSaveTM;


    /// <summary>
    /// self is found lazily through UiMgr and cleared in OnDestroy, so a later call looks the panel
    /// up again.
    /// </summary>
    public static void OpenPanel(bool gamesuccesspop) {
        if (self == null) {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelDynamicGift>();
        }
        self.openPanel(gamesuccesspop);
    }


    public void Awake() {
        AddEventListener(btnBack.gameObject, btnVIP_KS.gameObject, btnVIP_YG.gameObject);
        SetControlPhoneBack();

    }

    void OnEnable() {

        lastBuyNums = PlayerPrefs.GetInt("lastBuyNums", 30);
        // A stored count of 2 or less restarts the display at 30, so the number never stays at its
        // floor across openings.
        if (lastBuyNums <= 2) {
            lastBuyNums = 30;
            PlayerPrefs.SetInt("lastBuyNums", lastBuyNums);
        }

        updateLastTM = Tool.time;
        lastBuyNumTX.text = "仅剩" + lastBuyNums + "个";
        delayLastTM = UnityEngine.Random.Range(minDelayTM, maxDelayTM);

        // "0" marks that no window has started yet; in that case the start is stored as the
        // current local time text.
        startLimitSaveTM = PlayerPrefs.GetString("startLimitSaveTM", "0");
        if (startLimitSaveTM.Equals("0")) {
            startLimitSaveTM = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("startLimitSaveTM", startLimitSaveTM);
        } else {
            DateTime now = System.DateTime.Now;
            DateTime dateSave = DateTime.Parse(startLimitSaveTM);
            int stampNum = (int)(now - dateSave).TotalSeconds;
            // Once more than LimitMinute minutes have passed, a fresh window starts from now.
            if (stampNum > LimitMinute * 60) {
                startLimitSaveTM = System.DateTime.Now.ToString();
                PlayerPrefs.SetString("startLimitSaveTM", startLimitSaveTM);
            }

        }
        limitTM = -1;


    }


    void OnDestroy() {
        self = null;
    }


    public void openPanel(bool gamesuccesspop) {
        gameObject.SetActive(true);
        beGameSuccessPop = gamesuccesspop;
        ShowDetials();

        if (beGameSuccessPop) {
            TimeScale.SetPause(true);
        }
    }

    public void exitPanel() {
        gameObject.SetActive(false);
        if (beGameSuccessPop) {
            TimeScale.SetPause(false);
            if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd)) {
                return;
            }
            PanelGameSuccess.OpenPanel();

        }
    }


    private void Update() {

        if (updateLastTM + delayLastTM < Tool.time) {
            // The integer form of UnityEngine.Random.Range excludes maxReduceNum, so each drop
            // ranges from minReduceNum to maxReduceNum - 1. Example: a count of 30 dropping by 3
            // shows 27.
            lastBuyNums -= UnityEngine.Random.Range(minReduceNum, maxReduceNum);
            // The count is floored at 1, and that value is saved, so OnEnable resets it to 30 next
            // time.
            if (lastBuyNums <= 0) {
                lastBuyNums = 1;
            }
            updateLastTM = Tool.time;
            lastBuyNumTX.text = "仅剩" + lastBuyNums + "个";
            delayLastTM = UnityEngine.Random.Range(minDelayTM, maxDelayTM);
            PlayerPrefs.SetInt("lastBuyNums", lastBuyNums);

            // Pulses the label up to 1.2 scale and back, taking 0.2 seconds each way.
            lastBuyNumTF.DOScale(1.2f, 0.2f).OnComplete(delegate () {
                lastBuyNumTF.DOScale(1f, 0.2f);
            });



        }


        UpdateLimitTime();

    }


    void UpdateLimitTime() {
        DateTime now = System.DateTime.Now;
        DateTime dateSave = DateTime.Parse(startLimitSaveTM);
        int stampNum = now.Millisecond;
        // Whole seconds elapsed since the stored window start. Past the limit this is treated as
        // 0, which shows the full duration again.
        int hh = (int)(now - dateSave).TotalSeconds;
        limitTM = hh;

        if (hh > LimitMinute * 60) {
            limitTM = 0;
        }

        // Example with LimitMinute 30 and 125 seconds elapsed: 1675 seconds remain, shown as 27
        // minutes and 55 seconds.
        int lastTM = LimitMinute * 60 - limitTM;
        int SS = lastTM % 60;
        int mm = lastTM / 60;

        // The last two digits count down from the current millisecond: 340 ms gives 66, and 0 ms
        // gives 100, which is shown as 00. They also show 00 on every frame where limitTM is 0.
        stampNum = 100 - stampNum / 10;
        if (limitTM == 0 || stampNum >= 100) {
            stampNum = 0;
        }


        limitTimeTX.text = "限时" + (mm > 9 ? "" : "0") + mm + "'" + (SS > 9 ? "" : "0") + SS + "''" + (stampNum > 9 ? "" : "0") + stampNum;
    }


    void ShowDetials() {
        // Both VIP buttons are hidden once saveVip1 is set.
        btnVIP_YG.gameObject.SetActive(!Data.self.saveVip1);
        btnVIP_KS.gameObject.SetActive(!Data.self.saveVip1);
    }


    protected override void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        } else if (go == btnVIP_YG.gameObject || go == btnVIP_KS.gameObject) {
            BtnVIP();
        }
    }

    public override void BtnBack() {
        exitPanel();
    }


    //VIP
    public void BtnVIP() {
        // If saveVip3 is already held, the button does nothing.
        if (Data.self.saveVip3) {

            return;
        }
        // On a successful purchase of product 20, VIP level 2 is granted along with 80000 coins
        // and 100 diamonds. The VIP buttons are then hidden again through ShowDetials, and the
        // panel closes.
        Payment.self.SetBuy(20, delegate () {
            PanelVip.BuyVip(2);

            Data.self.upateGameSaveData(Constant.T_IitemType.Coins, 80000);
            Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, 100);

            ShowDetials();

            ChargeLog log = new ChargeLog(20, 1);
            Logment.self.setCharge(log);
            exitPanel();
        });
    }

}
