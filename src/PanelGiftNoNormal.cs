/*
 * Generic confirmation panel for one real-money product. OpenPanel stores the product id and a
 * success callback, shows the matching gift artwork and writes a confirm line with the price.
 * Buying goes through Payment.SetBuy, and only on success does it hide the panel and run the
 * caller's callback, so crediting is left to the caller. Closing runs nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;




public class PanelGiftNoNormal : PanelBase {

    public const string panelName = "PanelGiftNoNormal";
    public static PanelGiftNoNormal self;

    public GameObject btnBuyObj;
    public GameObject btnBackObj;
    public Text buyText;

    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        } else {
            return true;
        }
    }

    public GiftIndex[] giftItemShows;

    [Serializable]
    public class GiftIndex {
        public PaymentEnum sdkId;
        public GameObject giftItem;
    }


    int sdkID;
    RoleType roleType;
    int roleI;


    /// <summary>
    /// Supplied by the caller on each open; it may be null.
    /// </summary>
    System.Action successAction;


    public static void OpenPanel(int sdkId, RoleType roleType, int roleI, System.Action successAction) {
        if (self == null) {
            Transform panel = UiMgr.self.GetPanel(panelName);
            if (panel) {
                self = panel.GetComponent<PanelGiftNoNormal>();
            }
        }
        self.openPanel(sdkId, roleType, roleI, successAction);
    }


    private void Awake() {
        AddEventListener(btnBackObj, btnBuyObj);
        SetControlPhoneBack();
        // Both click handlers return early while canClick is false.
        canClick=true;
    }



    private void openPanel(int sdkID, RoleType roleType, int roleI, System.Action successAction) {
        this.sdkID = sdkID;
        this.roleType = roleType;
        this.roleI = roleI;
        this.successAction = successAction;
        gameObject.SetActive(true);
        ShowDetials();
    }


    void ShowDetials() {
        for (int i = 0; i < giftItemShows.Length; i++) {
            giftItemShows[i].giftItem.SetActive(false);
            // Every entry is hidden first, and then the entry whose sdkId equals the requested id
            // is shown, so an unknown id leaves all artwork hidden.
            if (sdkID == (int)giftItemShows[i].sdkId) {
                giftItemShows[i].giftItem.SetActive(true);
                float RMBmoney = PaymentData.self.DicData[sdkID].Price;
                var sdkName = PaymentData.self.DicData[sdkID].name;

                int GoldNum = 0;
                // Example: price 6 with nums 100 and ex_nums 20 reads as 6 yuan for 120 coins. The
                // price is cast to int, so 6.5 would show as 6.
                if (sdkID == 11 || sdkID == 18) {
                    GoldNum = PaymentData.self.DicData[sdkID].nums + PaymentData.self.DicData[sdkID].ex_nums;
                    buyText.text = "点击即为确认花费" + (int)RMBmoney + "元购买" + GoldNum + "金币";
                } else if (sdkID == 17 || sdkID == 12 || sdkID == 13 || sdkID == 14) {
                    GoldNum = PaymentData.self.DicData[sdkID].nums + PaymentData.self.DicData[sdkID].ex_nums;
                    buyText.text = "点击即为确认花费" + (int)RMBmoney + "元购买" + GoldNum + "钻石";
                } else if (sdkID == 10) {
                    buyText.text = "点击即为确认花费" + (int)RMBmoney + "元购买一键满级";
                }else if (sdkID == 21) {
                    buyText.text = "点击即为确认花费0.01元购买5钻石，5000金币";
                }
            }
        }
    }



    protected override void OnButtonClick(GameObject go) {
        if (!canClick) {
            return;
        }
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBackObj) {
            BtnBack();
        } else if (go == btnBuyObj) {
            BtnBuy();
        }
    }

    public override void BtnBack() {
        if (!canClick) {
            return;
        }
        gameObject.SetActive(false);
    }



    void BtnBuy() {
        Payment.self.SetBuy(sdkID, delegate () {
            gameObject.SetActive(false);
            // The callback runs after the panel is hidden, so it may open another panel.
            if (successAction != null) {
                successAction();
            }
        });
    }



}
