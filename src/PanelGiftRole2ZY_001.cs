/*
 * Runs a singleton-style gift panel bought under the fixed payment id 21. Three back buttons and
 * three buy buttons collapse into the two actions BtnBack and BtnBuy. A successful payment runs
 * the static BuyBack, logs a charge and closes the panel. Unless saveBuyGift_001 is already set,
 * BuyBack passes id 21 to PaymentData.BuyPaymentItem, logs a charge, saves, and refreshes the shop
 * gift list if the shop is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftRole2ZY_001 : PanelBase
{
    private const string panelName = "PanelGiftXEZY_0.01";
    public static PanelGiftRole2ZY_001 self;

    public int sdkID;

    public Button btnBack;
    public Button btnBack_KS;
    public Button btnBack_YL;
    public Button btnBuy_YG;
    public Button btnBuy_KS;
    public Button btnBuy_YL;

    public static void OpenPanel()
    {
        if (self == null)
        {
            // Uses the GetPanel result directly, so a panel with this name must exist.
            Transform UIPanel = UiMgr.self.GetPanel(panelName);
            self = UIPanel.GetComponent<PanelGiftRole2ZY_001>();
        }

        self.openPanel();
    }

    private void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuy_KS.gameObject, btnBuy_YG.gameObject, btnBuy_YL.gameObject, btnBack_YL.gameObject, btnBack_KS.gameObject);
        SetControlPhoneBack();
    }

    private void OnDestroy()
    {
        self = null;
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject || go == btnBack_YL.gameObject || go == btnBack_KS.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject || go == btnBuy_YL.gameObject)
        {
            BtnBuy();
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {
        // The id 21 is written out here, in the log below and in BuyBack; all must change
        // together.
        Payment.self.SetBuy(21, () =>
        {
            BuyBack();

            ChargeLog log = new ChargeLog(21, 1);
            Logment.self.setCharge(log);

            exitPanel();
        });
    }

    public static void BuyBack()
    {
        // This method only reads saveBuyGift_001; granting the item is left to BuyPaymentItem.
        if (Data.self.saveBuyGift_001)
        {
            return;
        }

        PaymentData.self.BuyPaymentItem(21);
        ChargeLog log = new ChargeLog(21, 1);
        Logment.self.setCharge(log);
        Data.self.SetSaveData();

        // Refreshes the shop's gift list if the shop is currently shown.
        if (PanelGameShop.bePanelActive())
        {
            PanelGameShop.self.ShowGiftScrollView();
        }
    }
}
