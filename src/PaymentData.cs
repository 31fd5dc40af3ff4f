/*
 * Builds the table of purchasable items keyed by SDK id and applies the reward when a payment
 * succeeds. Initdata copies every LogmentMgr entry with a positive sdkID into both a list and a
 * dictionary. BuyPaymentItem looks up the id to add coins or diamonds, unlock a tank or plane, buy
 * a VIP tier, or pass control to a gift panel's BuyBack, then refreshes the shop if it is open.
 * Awake sets self, and Start reads LogmentMgr.self, so the table holds only what that list
 * contains at that moment.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/**付费数据设置*/
[Serializable]
public class PaymentItem {
    /**criwarecharge的sdkId(新添加内容，客户端自定义的json数据中，需要和paymentId相同)*/
    public int sdkId;
    /**价格*/
    public float Price;
    /**物品Id*/
    public int itemID;
    /**物品额外数量*/
    public int ex_nums;
    /**物品数量*/
    public int nums;
    /**物品名字*/
    public string name;
}

public class PaymentData : MonoBehaviour {

    /// <summary>
    /// These ids are matched in BuyPaymentItem and PanelRMBTips. They must equal the sdkID values
    /// in LogmentMgr's data for the DicData lookups to succeed.
    /// </summary>
    public const int SDKId_VIP1 = 1;                   //VIP1
    public const int SDKId_VIP2 = 2;                   //VIP2
    public const int SDKId_Gift_CJHT_30 = 3;           //超级航母
    public const int SDKId_Gift_WDBS_30 = 4;           //无敌铂斯
    public const int SDKId_Gift_QGLW_01 = 5;           //欺骗狼王
    public const int SDKId_Tank4 = 6;                  //克虏小太郎
    public const int SDKId_Tank5 = 7;                  //超级地狱车
    public const int SDKId_Plane4 = 8;                 //神器闪光驹
    public const int SDKId_Plane5 = 9;                 //深渊锐鸟
    public const int SDKId_MaxLevel = 10;              //解锁所有章节
    public const int SDKId_Coin_6 = 11;                //金币1000
    public const int SDKId_Diamond_6 = 12;             //钻石30/6
    public const int SDKId_Diamond_12 = 13;            //钻石75/12
    public const int SDKId_Diamond_20 = 14;            //钻石150/20
    public const int SDKId_Gift_YSQ_20 = 15;           //充值引擎启动
    public const int SDKId_Tank3 = 16;                 //金刚坦克
    public const int SDKId_Diamond_2 = 17;             //钻石10/2
    public const int SDKId_Coin_18 = 18;               //金币10000
    public const int SDKId_Tank6 = 19;                 //雷特150mm
    public const int SDKId_VIP3 = 20;                  //VIP3
    public const int SDKID_Pay001 = 21;                //特征礼包01
    public const int SDKId_Tank7 = 22;                 //T-54黑豹终极改
    public const int SDKId_Plane6 = 23;                //龙点晴v2.0
    public const int SDKId_Gift_HJRYJL_30 = 24;        //特殊大礼包


    /// <summary>
    /// BuyPaymentItem has no case for this id; it reaches the default branch and only triggers the
    /// shop refresh.
    /// </summary>
    public const int SDKId_Month = 100;                //包月


    public static PaymentData self;                    //单例

    /// <summary>
    /// Both collections hold the same PaymentItem instances, so a change made through one shows in
    /// the other.
    /// </summary>
    public List<PaymentItem> paymentItems = new List<PaymentItem>();
    public Dictionary<int, PaymentItem> DicData = new Dictionary<int, PaymentItem>();

    void Awake() {
        self = this;
    }

    // Use this for initialization
    void Start() {
        Initdata();
    }

    public void Initdata() {
        for (int i = 0; i < LogmentMgr.self.logmentItemData.Count; i++) {
            // Entries with sdkID 0 or less are skipped. Dictionary.Add throws ArgumentException on
            // a repeated sdkID, which stops the load at that entry. ex_nums is not copied, so it
            // stays 0 on every loaded item.
            if (LogmentMgr.self.logmentItemData[i].sdkID > 0) {
                PaymentItem newItem = new PaymentItem();
                newItem.sdkId = LogmentMgr.self.logmentItemData[i].sdkID;
                newItem.Price = LogmentMgr.self.logmentItemData[i].Price;
                newItem.itemID = LogmentMgr.self.logmentItemData[i].itemId;
                newItem.nums = LogmentMgr.self.logmentItemData[i].nums;
                newItem.name = LogmentMgr.self.logmentItemData[i].itemName;
                DicData.Add(LogmentMgr.self.logmentItemData[i].sdkID, newItem);
                paymentItems.Add(newItem);
            }
        }
    }

    /// <summary>
    /// 购买支付物物品回调
    /// </summary>
    /// <param name="paymentSDKId"></param>
    public void BuyPaymentItem(int paymentSDKId) {
        switch (paymentSDKId) {
            case SDKId_Coin_6:
                // Currency packs add nums + ex_nums. Initdata leaves ex_nums at 0, so an item
                // loaded with nums 1000 adds exactly 1000 coins.
                Data.self.upateGameSaveData(Constant.T_IitemType.Coins, DicData[paymentSDKId].nums + DicData[paymentSDKId].ex_nums);
                break;
            case SDKId_Diamond_6:
                Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, DicData[paymentSDKId].nums + DicData[paymentSDKId].ex_nums);
                break;
            case SDKId_Diamond_12:
                Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, DicData[paymentSDKId].nums + DicData[paymentSDKId].ex_nums);
                break;
            case SDKId_Diamond_20:
                Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, DicData[paymentSDKId].nums + DicData[paymentSDKId].ex_nums);
                break;
            case SDKId_Diamond_2:
                Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, DicData[paymentSDKId].nums + DicData[paymentSDKId].ex_nums);
                break;
            case SDKId_Coin_18:
                Data.self.upateGameSaveData(Constant.T_IitemType.Coins, DicData[paymentSDKId].nums + DicData[paymentSDKId].ex_nums);
                break;
            case SDKId_VIP1:
                // The three VIP ids map to tier indexes 0, 1 and 2.
                PanelVip.BuyVip(0);
                break;
            case SDKId_VIP2:
                PanelVip.BuyVip(1);
                break;
            case SDKId_VIP3:
                PanelVip.BuyVip(2);
                break;
            case SDKId_Gift_CJHT_30:
                PanelGiftRole1CJ.BuyBack();
                break;
            case SDKId_Gift_WDBS_30:
                PanelGiftRole2WD.BuyBack();
                break;
            case SDKId_Gift_QGLW_01:
                PanelGiftQGLW.BuyBack();
                break;
            case SDKId_Tank4:
                // Unlocks only raise a level of 0 to 1, so buying a role already owned adds
                // nothing. Tanks are checked in _savePlayers and planes in _saveFollowC, at slots
                // 3 and 4.
                if (Data.self._savePlayers[3].level == 0) {
                    Data.self.UpRoleLv(RoleType.T_Tank, 3, 1);        //购买克虏小太郎
                }
                break;
            case SDKId_Tank5:
                if (Data.self._savePlayers[4].level == 0) {
                    Data.self.UpRoleLv(RoleType.T_Tank, 4, 1);        //购买超级地狱车
                }
                break;
            case SDKId_Plane4:
                if (Data.self._saveFollowC[3].level == 0) {
                    Data.self.UpRoleLv(RoleType.T_Plane, 3, 1);
                }
                break;
            case SDKId_Plane5:
                if (Data.self._saveFollowC[4].level == 0) {
                    Data.self.UpRoleLv(RoleType.T_Plane, 4, 1);
                }
                break;
            case SDKId_Gift_YSQ_20:
                PanelGiftYSQ.BuyBack();
                break;
            case SDKID_Pay001:                    //购买小额特殊礼包01
                // Granted here directly: marks the gift bought, adds a fixed 5 diamonds and 5000
                // coins whatever the table's nums, and saves explicitly.
                Data.self.saveBuyGift_001 = true;
                Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, 5);
                Data.self.upateGameSaveData(Constant.T_IitemType.Coins, 5000);
                Data.self.SetSaveData();
                break;
            case SDKId_Gift_HJRYJL_30:                    //购买特殊大礼包
                PanelGiftSpecialGold.BuyBack();
                break;
            default:
                break;
        }

        /**收到付费反馈的时候如果界面存活，进行一次界面刷新，删除掉已经买过的内容*/
        if (PanelGameShop.bePanelActive()) {
            PanelGameShop.self.ShowGiftScrollView();
        }
    }
}
