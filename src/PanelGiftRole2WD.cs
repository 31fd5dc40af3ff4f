/*
 * Runs a singleton-style gift panel that is found by name through UiMgr on first open and cleared
 * on destroy. A successful payment for sdkID unlocks every plane follower slot except index 5 at
 * level 1, sets beChangeRole2 and closes the panel. When opened as a post-win popup, the panel
 * pauses time. On close it resumes time and then shows either the chapter-end story dialog or, if
 * that does not open, the game success panel. The static BuyBack and CheckBuy let other code grant
 * or test the gift without the panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanelGiftRole2WD : PanelBase
{
    private const string panelName = "PanelGiftRole2WD_30";
    public static PanelGiftRole2WD self;

    public int sdkID;

    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;

    public SpriteNumber costNum_YG;
    public Text uiPriceTX_KS;
    public Text uiBuyTX;

    private bool beSuccessPop = false;


    public static void OpenPanel(bool successpop)
    {
        if (self == null)
        {
            // Uses the GetPanel result directly, so a panel with this name must exist.
            Transform UIPanel = UiMgr.self.GetPanel(panelName);
            self = UIPanel.GetComponent<PanelGiftRole2WD>();
        }

        self.openPanel(successpop);
    }

    private void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuy_KS.gameObject, btnBuy_YG.gameObject);
        SetControlPhoneBack();
    }

    private void Start()
    {
        costNum_YG.setNumber((int)PaymentData.self.DicData[sdkID].Price);
        // The same price is concatenated into both text labels, so changing the payment entry
        // updates all three displays.
        uiPriceTX_KS.text = "无敌熊二变身,仅需" + PaymentData.self.DicData[sdkID].Price.ToString() + "元全部拥有";
        uiBuyTX.text = "点击即为确认花费" + PaymentData.self.DicData[sdkID].Price.ToString() + "元购买无敌熊二变身";
    }

    private void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool successpop)
    {
        gameObject.SetActive(true);
        // Stored so exitPanel knows whether to resume time and continue the end-of-chapter flow.
        beSuccessPop = successpop;
        if (beSuccessPop)
        {
            TimeScale.SetPause(true);
        }
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);

        if (beSuccessPop)
        {
            TimeScale.SetPause(false);

            // When the story dialog opens (returns true), the success panel is skipped; the dialog
            // flow takes over.
            if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd))
            {
                return;
            }

            PanelGameSuccess.OpenPanel();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject)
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
        Payment.self.SetBuy(sdkID, () =>
        {
            BuyBack();

            ChargeLog log = new ChargeLog(sdkID, 1);
            Logment.self.setCharge(log);

            // Set after BuyBack even when BuyBack returned early because everything was already
            // owned.
            Data.self.beChangeRole2 = true;

            exitPanel();
        });
    }

    public static void BuyBack()
    {
        if (CheckBuy())
        {
            return;
        }

        for (int i = 0; i < Data.self._saveFollowC.Length; i++)
        {
            // Index 5 is excluded; with six slots, only indices 0 to 4 with level 0 are unlocked.
            if (Data.self._saveFollowC[i].level == 0 && i != 5)
            {
                Data.self.UpRoleLv(RoleType.T_Plane, i, 1);
            }
        }

        Data.self.saveBuyGiftWDX_30 = true;

        Data.self.SetSaveData();

        // Refreshes the shop's gift list if the shop is currently shown.
        if (PanelGameShop.bePanelActive())
        {
            PanelGameShop.self.ShowGiftScrollView();
        }
    }

    public static bool CheckBuy()
    {
        if (Data.self.saveBuyGiftWDX_30)
        {
            return true;
        }

        bool result = true;
        // Stops at the first missing slot other than index 5; one missing slot is enough to report
        // not bought.
        for (int i = 0; i < Data.self._saveFollowC.Length; i++)
        {
            if (Data.self._saveFollowC[i].level == 0 && i != 5)
            {
                result = false;
                break;
            }
        }

        if (result)
        {
            Data.self.saveBuyGiftWDX_30 = true;
            Data.self.SetSaveData();
        }

        return result;
    }
}
