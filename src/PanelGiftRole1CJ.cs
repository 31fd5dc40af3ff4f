/*
 * Sells a bundle that raises every role still at level 0, except index 6, and takes its price from
 * PaymentData using the inspector sdkID. When opened after a won game it pauses time, and on close
 * it resumes time and continues to the story or the success panel. CheckBuy treats the bundle as
 * owned when the flag is set or no qualifying role is left. BuyBack applies the upgrade once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftRole1CJ : PanelBase {
    private const string panelName = "PanelGiftRole1CJ_30";
    public static PanelGiftRole1CJ self;
    public int sdkID;
    public Button btnBack;
    public Button btnBuy_YG;
    public Button btnBuy_KS;
    public SpriteNumber costNum_YG;

    public Text uiPriceTX_KS;
    public Text uiBuyTX;

    bool beSuccessPop;

    public static void OpenPanel(bool successpop) {
        if (self == null) {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelGiftRole1CJ>();
        }
        self.openPanel(successpop);
    }

    private void Awake() {
        AddEventListener(btnBack.gameObject, btnBuy_KS.gameObject, btnBuy_YG.gameObject);
        SetControlPhoneBack();
    }


    private void Start() {
        // Start runs once, on first activation, so the price labels reflect DicData at that
        // moment. The sprite price is truncated to int.
        costNum_YG.setNumber((int)PaymentData.self.DicData[this.sdkID].Price);

        uiPriceTX_KS.text = "超级熊大合体,仅需" + PaymentData.self.DicData[this.sdkID].Price.ToString() + "元全部拥有";
        uiBuyTX.text = "点击即为确认花费" + PaymentData.self.DicData[this.sdkID].Price.ToString() + "元购买超级熊大合体";
    }


    void OnDestroy() {
        self = null;
    }


    public void openPanel(bool successpop) {
        gameObject.SetActive(true);
        beSuccessPop = successpop;
        if (beSuccessPop) {
            TimeScale.SetPause(true);
        }
    }

    public void exitPanel() {
        gameObject.SetActive(false);
        if (beSuccessPop) {
            TimeScale.SetPause(false);
            if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd)) {
                return;
            }
            PanelGameSuccess.OpenPanel();
        }


    }

    protected override void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        } else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject) {
            BtnBuy();
        }

    }

    public override void BtnBack() {
        exitPanel();
    }

    public void BtnBuy() {
        Payment.self.SetBuy(sdkID, delegate () {
            BuyBack();
            ChargeLog log = new ChargeLog(sdkID, 1);
            Logment.self.setCharge(log);

            // Set after BuyBack has upgraded the roles.
            Data.self.beChangeRole1 = true;

            exitPanel();
        });
    }



    //购买回调
    public static void BuyBack() {
        if (CheckBuy()) {
            return;
        }

        // Each role at level 0, skipping index 6, gets UpRoleLv with 1; roles already above 0 are
        // left as they are.
        for (int i = 0; i < Data.self._savePlayers.Length; i++) {
            if (Data.self._savePlayers[i].level == 0 && i != 6) {
                Data.self.UpRoleLv(RoleType.T_Tank, i, 1);
            }
        }


        // Marks the bundle as bought and saves it, so later CheckBuy calls return true.
        Data.self.saveBuyGiftCJX_30 = true;
        Data.self.SetSaveData();
        if (PanelGameShop.bePanelActive()) {
            PanelGameShop.self.ShowGiftScrollView();
        }
    }


    //判断是否购买过这个礼包
    public static bool CheckBuy() {
        if (Data.self.saveBuyGiftCJX_30) {
            return true;
        }

        // Example: if every role except index 6 already has a nonzero level, beAdd stays true, the
        // flag is saved, and BuyBack grants nothing. An empty role array also counts as owned.
        bool beAdd = true;
        for (int i = 0; i < Data.self._savePlayers.Length; i++) {
            if (Data.self._savePlayers[i].level == 0 && i != 6) {
                beAdd = false;
                break;
            }
        }
        if (beAdd) {
            Data.self.saveBuyGiftCJX_30 = true;
            Data.self.SetSaveData();
        }

        return beAdd;
    }









}
