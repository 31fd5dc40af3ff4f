/*
 * Shows a row of coin bundles and sells them, either for real money through the payment layer or
 * for an in-game currency. Each index ties together one button in btnBuyTF, one display slot in
 * showTF and one entry in goldBuyDatas, so the three arrays must line up. Start fills the slots
 * once. A click is mapped back to its index, and BtnBuy chooses the payment path from that entry's
 * costType.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using KV;


public class GoldScrollView : MonoBehaviour {
    public Button[] btnBuyTF;
    /// <summary>
    /// Slots at or beyond goldBuyDatas.Length are left untouched by showGoldBuyDatas.
    /// </summary>
    public ShowCompentTF[] showTF;

    //金币兑换数组
    public GoldBuyData[] goldBuyDatas;

    [Serializable]
    public class ShowCompentTF {
        public SpriteNumber buyNumTF;
        public Text getNumTF;
        public Constant.T_IitemType costType;
        /// <summary>
        /// RMB slots show their price through costNumSprite and the other slots through costNumTX,
        /// matching the two branches in showGoldBuyDatas.
        /// </summary>
        [VisibilityWithEnum("costType", true, (int)Constant.T_IitemType.RMB)]
        public SpriteNumber costNumSprite;
        public Text costNumTX;
    }



    private void Awake() {
        for (int i = 0; i < btnBuyTF.Length; i++) {
            // Every button shares one handler, and OnButtonClick tells them apart by comparing
            // GameObjects.
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }
    }

    void Start() {

        showGoldBuyDatas();

    }
    void Update() {

    }

    //UI显示
    public void showGoldBuyDatas() {

        for (int i = 0; i < showTF.Length; i++) {
            if (i < goldBuyDatas.Length) {

                // RMB entries read their amount and price from PaymentData keyed by sdkId, so that
                // id must exist in DicData. The price is cast to int, which drops any fraction.
                if (goldBuyDatas[i].costType == Constant.T_IitemType.RMB) {
                    showTF[i].buyNumTF.setNumber(PaymentData.self.DicData[goldBuyDatas[i].sdkId].nums);
                    int getNum = 0;
                    if (getNum != 0) {
                        showTF[i].getNumTF.text = "额外赠送" + getNum + "金币";
                    }
                    showTF[i].costNumSprite.setNumber((int)PaymentData.self.DicData[goldBuyDatas[i].sdkId].Price);
                } else {
                    showTF[i].buyNumTF.setNumber(goldBuyDatas[i].buyNum);
                    // The bonus line is written only when getNum is nonzero; otherwise the label
                    // keeps its scene text.
                    int getNum = goldBuyDatas[i].getNum;
                    if (getNum != 0) {
                        showTF[i].getNumTF.text = "额外赠送" + getNum + "金币";
                    }
                    showTF[i].costNumTX.text = goldBuyDatas[i].costNum.ToString();
                }
            }
        }
    }



    //按键事件
    void OnButtonClick(GameObject go) {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        for (int i = 0; i < btnBuyTF.Length; i++) {
            if (go == btnBuyTF[i].gameObject) {
                BtnBuy(i);
                return;
            }
        }
    }


    void BtnBuy(int index) {
        if (goldBuyDatas[index].costType == Constant.T_IitemType.RMB) {
            // When beGetBWC is set, the purchase first goes through the PanelGiftNoNormal
            // confirmation panel. Its success callback then credits and logs exactly as the direct
            // path below does.
            if (AldeniaManager.self.beGetBWC) {
                PanelGiftNoNormal.OpenPanel(goldBuyDatas[index].sdkId, RoleType.T_Tank, 0, delegate () {
                    PaymentData.self.BuyPaymentItem(goldBuyDatas[index].sdkId);
                    ChargeLog log = new ChargeLog(goldBuyDatas[index].sdkId, 1);
                    Logment.self.setCharge(log);
                });
                return;
            }


            Payment.self.SetBuy(goldBuyDatas[index].sdkId, delegate () {
                PaymentData.self.BuyPaymentItem(goldBuyDatas[index].sdkId);
                ChargeLog log = new ChargeLog(goldBuyDatas[index].sdkId, 1);
                Logment.self.setCharge(log);
            });




        } else {
            if (Data.self.costMenoyEnough(goldBuyDatas[index].costType, goldBuyDatas[index].costNum)) {
                // The consume log uses item code 34 for index 2 and 35 for any other index.
                // Diamonds map to Cost_Diamond and every other currency maps to Cost_Coins.
                ConsumeLog log = new ConsumeLog((LogmentItemEnum)(index == 2 ? 34 : 35), goldBuyDatas[index].costType == Constant.T_IitemType.Diamonds ? CostTypeEnum.Cost_Diamond : CostTypeEnum.Cost_Coins, goldBuyDatas[index].costNum, ItemTypeEnum.Item_Buy, 1);
                Logment.self.setConsumeLog(log);

                // Example: costNum 100 with Diamonds and buyNum 10000 takes 100 diamonds and adds
                // 10000 coins. Only buyNum is credited; getNum is used only by the label in
                // showGoldBuyDatas.
                Data.self.upateGameSaveData(goldBuyDatas[index].costType, -goldBuyDatas[index].costNum);
                Data.self.upateGameSaveData(Constant.T_IitemType.Coins, goldBuyDatas[index].buyNum);
            } else {
                // Without enough currency, a real-money offer for product 13 is shown instead, and
                // its second callback does nothing.
                int sdkId = 13;
                PanelRMBTips.OpenPanel(sdkId, (LogmentItemEnum)(index == 2 ? 34 : 35), delegate () {
                    PaymentData.self.BuyPaymentItem(sdkId);
                }, delegate () {
                });
            }
        }







    }


}
