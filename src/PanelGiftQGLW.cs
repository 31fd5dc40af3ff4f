/*
 * Sells a one-time gift for the product id set in the inspector. Opening switches the price
 * display according to the build channel. Any of three buy buttons starts the payment, and any of
 * three close buttons hides the panel. The static BuyBack applies the reward once, guarded by a
 * saved flag, and refreshes the shop's gift page if the shop is open.
 */
using UnityEngine;
using UnityEngine.UI;
using KV;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanelGiftQGLW : PanelBase {
    private const string panelName = "PanelGiftQGLW_0.1";
    public static PanelGiftQGLW self;
    public int sdkID;
    public Button btnBack;
    public Button btnBack_KS;
    public Button btnBack_YL;
    public Button btnBuy_YG;
    public Button btnBuy_KS;
    public Button btnBuy_YL;

    public Transform img01_YG;
    public SpriteNumber costnum_YG;
    public Image costImg_YG;
    public Sprite[] costImgItems;


    public static void OpenPanel() {
        if (self == null) {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelGiftQGLW>();
        }
        self.openPanel();
    }

    private void Awake() {
        // Registers all six buttons, and OnButtonClick sorts them into a close group and a buy
        // group.
        AddEventListener(btnBack.gameObject, btnBuy_KS.gameObject, btnBuy_YG.gameObject,btnBuy_YL.gameObject, btnBack_YL.gameObject, btnBack_KS.gameObject);

        SetControlPhoneBack();
    }

    void OnDestroy() {
        self = null;
    }


    public void openPanel() {
        gameObject.SetActive(true);

        // For this one channel the panel shows a numeric price from product 5 with the second
        // sprite; every other channel gets the static image with the first sprite. Each reference
        // is null-checked, so a panel variant without these objects still opens.
        if (InitSet.self.buildChannel == BuildChannnel.悠悠村) {
            if (img01_YG) {
                img01_YG.gameObject.SetActive(false);
            }
            if (costnum_YG) {
                costnum_YG.gameObject.SetActive(true);
            }
            if (costnum_YG) {
                costnum_YG.setNumber((int)PaymentData.self.DicData[5].Price);
            }
            if (costImg_YG) {
                costImg_YG.sprite = costImgItems[1];
            }

        } else {
            if (img01_YG) {
                img01_YG.gameObject.SetActive(true);
            }
            if (costnum_YG) {
                costnum_YG.gameObject.SetActive(false);
            }
            if (costImg_YG) {
                costImg_YG.sprite = costImgItems[0];
            }
        }
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }


    protected override void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject || go == btnBack_YL.gameObject || go == btnBack_KS.gameObject) {
            BtnBack();
        } else if (go == btnBuy_YG.gameObject|| go==btnBuy_KS.gameObject || go==btnBuy_YL.gameObject) {
            BtnBuy();
        }

    }

    public override void BtnBack() {
        exitPanel();
    }

    public void BtnBuy() {
        // The purchase uses the inspector sdkID, and the success callback applies the reward
        // before logging and closing.
        Payment.self.SetBuy(sdkID, delegate () {
            BuyBack();
            ChargeLog log = new ChargeLog(sdkID, 1);
            Logment.self.setCharge(log);
            exitPanel();
        });
    }



    //购买回调
    public static void BuyBack() {
        // Guards against granting twice, because the flag is set and saved on the first call.
        if (Data.self.saveBuyGiftQGLW) {
            return;
        }

        Data.self.saveBuyGiftQGLW = true;
        // Diamonds and coins are added straight to the saved fields, while the fragments go
        // through upateGameSaveData. SetSaveData then persists all of them.
        Data.self.saveDiamond += 10;
        Data.self.saveCoin += 5000;
        Data.self.upateGameSaveData(Constant.T_IitemType.Debris_Role1_3_TTC, 10);

        Data.self.SetSaveData();
        if (PanelGameShop.bePanelActive()) {
            PanelGameShop.self.ShowGiftScrollView();
        }
    }







}
