/*
 * Handles a real-money purchase identified by an SDK id. The static entry point either hands off
 * to a special gift panel, or fills the singleton panel from PaymentData and then buys at once or
 * first shows a confirmation prompt, depending on bePopTwice. A completed payment closes the
 * panel, sends a charge log and runs the caller's success callback; Back runs the fail callback.
 * The id, log item and callbacks of the latest call are kept in fields, so one pending purchase is
 * held at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;

public class PanelRMBTips : PanelBase {
    private const string panelName = "PanelRMBTips";
    public static PanelRMBTips self;

    public Text promptText;
    [NonSerialized]
    public Constant.T_IitemType buyObjType;
    [NonSerialized]
    public Constant.T_IitemType costType;
    private float costNums;
    private int buyNums;
    private int sdkId;
    private Action successAction;
    private Action failAction;

    private LogmentItemEnum itemEnum;//计费枚举
    public Button btnBack;
    public Button btnBuy;

    /// <summary>
    /// Uses activeSelf, which ignores whether parent objects are active.
    /// </summary>
    public static bool bePanelActive() {
        if (self == null || !self.gameObject.activeSelf) {
            return false;
        }
        return true;
    }
    public static void OpenPanel(int sdkId, LogmentItemEnum itemEnum, Action successAction, Action failAction) {
        // With beGetBWC set, PanelGiftNoNormal handles the tank gift instead. The charge is logged
        // with count 1 after that gift completes, and failAction is not passed on.
        if (AldeniaManager.self.beGetBWC) {
            //成功获得BWC的道具
            PanelGiftNoNormal.OpenPanel(sdkId, RoleType.T_Tank, 0, () => {
                if (successAction != null) {
                    successAction();
                }
                /*发送计费*/
                ChargeLog chargeLog = new ChargeLog(sdkId, 1, itemEnum);
                Logment.self.setCharge(chargeLog);
            });
            return;
        }


        //不包含处理获得BWC道具部分的代码
        if (self == null) {
            Transform panel = UiMgr.self.GetPanel(panelName);
            self = panel.GetComponent<PanelRMBTips>();
        }
        self.showBuyPromptRMB(sdkId, itemEnum, successAction, failAction);
    }

    void Awake() {
        AddEventListener(new GameObject[] { btnBack.gameObject, btnBuy.gameObject });
        SetControlPhoneBack();
    }

    void OnDestroy() {
        self = null;
    }

    public void openPanel() {
        UiMgr.self.panelShowTips.HideAll();
        gameObject.SetActive(true);
        showWord();
    }

    public void exitPanel() {
        gameObject.SetActive(false);
    }

    private void showWord() {
        switch (buyObjType) {
            case Constant.T_IitemType.Coins:
                // Says the player lacks coins or diamonds and offers to spend costNums of the cost
                // type for buyNums. Other item types leave the earlier text in place.
                promptText.text = "您的金币不足，\n是否花费" + costNums + Constant.self.getObjStr(costType) + "购买" + buyNums + "金币";
                break;
            case Constant.T_IitemType.Diamonds:
                promptText.text = "您的钻石不足，\n是否花费" + costNums + Constant.self.getObjStr(costType) + "购买" + buyNums + "钻石";
                break;
            default:
                break;
        }
    }
    protected override void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject) {
            BtnBack();
        } else if (go == btnBuy.gameObject) {
            BtnBuy();
        }
    }

    public void BtnBuy() {
        // showBuyPromptRMB sets costType to RMB, so a prompt it opened pays through Payment here.
        if (costType == Constant.T_IitemType.RMB) {
            Payment.self.SetBuy(sdkId, () => {
                BuyBack();
            });

        } else {
            exitPanel();
            if (successAction != null) {
                successAction();
            }
        }
    }

    public override void BtnBack() {
        exitPanel();
        if (failAction != null) {
            failAction();
        }
    }

    /// <summary>
    /// 显示信息内容,在这统一计费，还是首次次返回体力的地方计费
    /// 体力购买的地方发送计费请求，在内部做发送计费的请求，体力成功后发送计费，3次获取体力的地方在领取时发起计费
    /// 在微博领取体力的计费在下个界面传入计费枚举，进行实际的发送数据请求,如果领取体力成功，则进行一次计费，如果领取体力失败则不发送请求
    /// </summary>
    /// <param name="sdkId"></param>
    /// <param name="successAction"></param>
    /// <param name="failAction"></param>
    public void showBuyPromptRMB(int sdkId, LogmentItemEnum itemEnum, Action successAction, Action failAction) {
        this.sdkId = sdkId;
        this.itemEnum = itemEnum;       //计费需要传入的类型
        // Ids other than these coin and diamond packs leave buyObjType as it was.
        switch (sdkId) {
            case PaymentData.SDKId_Diamond_12:
            case PaymentData.SDKId_Diamond_20:
            case PaymentData.SDKId_Diamond_6:
            case PaymentData.SDKId_Diamond_2:
                buyObjType = Constant.T_IitemType.Diamonds;
                break;
            case PaymentData.SDKId_Coin_6:
            case PaymentData.SDKId_Coin_18:
                buyObjType = Constant.T_IitemType.Coins;
                break;
            default:
                break;
        }
        costType = Constant.T_IitemType.RMB;
        // The DicData indexer throws KeyNotFoundException if this id was not loaded; only ids with
        // a positive sdkID are loaded.
        costNums = PaymentData.self.DicData[sdkId].Price;
        buyNums = PaymentData.self.DicData[sdkId].nums;
        this.successAction = successAction;
        this.failAction = failAction;

        /**判断是否需要弹窗二次确认，不需要则立即购买，需要则弹窗购买*/
        if (!AldeniaManager.self.bePopTwice) {
            Payment.self.SetBuy(sdkId, () => {
                BuyBack();     //购买返还
            });
        } else {
            openPanel();
        }
        return;
    }

    /// <summary>
    /// Called only from a Payment success callback, so the charge log is sent after payment and
    /// before the caller's success action.
    /// </summary>
    private void BuyBack() {
        exitPanel();
        /*额外的计费请求发送*/
        ChargeLog chargeLog = new ChargeLog(sdkId, 1, itemEnum);
        Logment.self.setCharge(chargeLog);
        if (successAction != null) {
            successAction();
        }
    }
}
