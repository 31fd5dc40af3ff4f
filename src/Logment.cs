/*
 * Sends settlement, consumption, charge and page-navigation events to an Android Java logging
 * class and can echo them to the Unity console. On Android, each setter opens a record with
 * initLogT and its LogParam code, fills it through static setter calls, then sends it with
 * sendLogT using the same code. Awake stores the instance in self and creates the Java class
 * handle, so every setter depends on that Awake having run. On other platforms nothing is sent,
 * and only the console echo runs, when InitSet.self.showLog is true.
 */
using UnityEngine;

public class Logment : MonoBehaviour
{
    /// <summary>
    /// Integer type codes passed to initLogT and sendLogT. OUTPUT_TYPE is pinned to 5, so the codes
    /// run 1-3 then 5-8, and no member has the value 4.
    /// </summary>
    public enum LogParam
    {
        DEATH_TYPE = 1,
        CONSUME_TYPE,
        CHARGE_TYPE,
        OUTPUT_TYPE = 5,
        SNAP_TYPE,
        CLICK_TYPE,
        PAGE_TYPE,
    }
    /// <summary>
    /// Stays null off Android; every setter touches it only inside its Android check.
    /// </summary>
    AndroidJavaClass mJavaClass;
    public static Logment self;

    void Awake()
    {
        self = this;
        self.Initialize();
    }

    public void Initialize()
    {
        // The handle is created only on Android, because AndroidJavaClass relies on the Android
        // Java runtime.
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.LogAPI");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
            }
        }
    }

    /// <summary>
    /// 结算日志
    /// </summary>
    public void setDeathLog(DeathLog deathlog)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Opens a DEATH_TYPE record; the calls below fill it, and sendLogT with the same code
            // and an empty string sends it.
            mJavaClass.CallStatic("initLogT", (int)LogParam.DEATH_TYPE);
            mJavaClass.CallStatic("setDeathScore", deathlog.score);
            mJavaClass.CallStatic("setDeathDistance", deathlog.distance);
            mJavaClass.CallStatic("setDeathRoadName", deathlog.capterLevel);
            mJavaClass.CallStatic("setDeathRevieveCount", deathlog.reviveCnt);
            mJavaClass.CallStatic("setDeathItemCosts", deathlog.itemConsume);
            mJavaClass.CallStatic("setDeathDiamondNum", deathlog.diamond);
            mJavaClass.CallStatic("setDeathResult", deathlog.result);
            mJavaClass.CallStatic("setDeathItems", deathlog.itemHave);
            mJavaClass.CallStatic("setDeathGameStar", deathlog.achieveStar);
            mJavaClass.CallStatic("setDeathCoinCollection", deathlog.coinGet);
            mJavaClass.CallStatic("setDeathGameTime", deathlog.capterTime);
            mJavaClass.CallStatic("setDeathPath", deathlog.hard);
            mJavaClass.CallStatic("setDeathHeroId", deathlog.heroProperty);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.DEATH_TYPE, "");
        }
        
        // The echo prints only a fixed label, not the record's fields, and it needs InitSet.self
        // to be set.
        if (InitSet.self.showLog)
            print("结算日志：");
    }

    /// <summary>
    /// 消耗日志
    /// </summary>
    public void setConsumeLog(ConsumeLog consumelog)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("initLogT", (int)LogParam.CONSUME_TYPE);
            mJavaClass.CallStatic("setConsumeItemId", consumelog.itemID);
            mJavaClass.CallStatic("setConsumeDistance", consumelog.capterLevel);
            mJavaClass.CallStatic("setConsumeMaxLevel", consumelog.capterMaxLevel);
            mJavaClass.CallStatic("setConsumeCardNum", consumelog.ConsumeCardNum);
            mJavaClass.CallStatic("setConsumeDiamondNum", consumelog.consumeDiamond);
            mJavaClass.CallStatic("setConsumeHeroId", consumelog.consumeItem);
            // The path is taken from LogPageManager's top page id at send time, not from the log
            // object.
            mJavaClass.CallStatic("setConsumePath", LogPageManager.Instance.TopPageId);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.CONSUME_TYPE, "");
        }
        // The item's display name comes from LogmentMgr, which yields an empty string for an
        // unknown id.
        if (InitSet.self.showLog)
            print("消耗日志----itemID：" + consumelog.itemID + "名称：" + LogmentMgr.self.GetLogmentItemName(consumelog.itemID) + "位置：" + LogPageManager.Instance.TopPageId + "消耗数：" + consumelog.consumeDiamond + ",consumeHeroId" + consumelog.consumeItem);
    }

    /// <summary>
    /// 充值日志
    /// </summary>
    public void setCharge(ChargeLog chargelog)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("initLogT", (int)LogParam.CHARGE_TYPE);
            mJavaClass.CallStatic("setChargeMoney", chargelog.chargeCnt);
            mJavaClass.CallStatic("setChargeId", chargelog.sdkId);
            mJavaClass.CallStatic("setChargeLevel", chargelog.capterLevel);
            mJavaClass.CallStatic("setChargeMaxLevel", chargelog.capterMaxLevel);
            mJavaClass.CallStatic("setChargeHeroId", chargelog.consumeItem);
            mJavaClass.CallStatic("setChargePath", LogPageManager.Instance.TopPageId);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.CHARGE_TYPE, "");
        }
        // The echo looks up the product name in PaymentData.self.DicData by the charge's sdkId.
        if (InitSet.self.showLog)
            print("充值日志----" + PaymentData.self.DicData[chargelog.sdkId].name + ",路径:" + LogPageManager.Instance.TopPageId + ",ChargeHeroId" + chargelog.consumeItem + "关联物品：");
    }

    /// <summary>
    /// 界面跳转用户日志
    /// </summary>
    public void setPageGoto(PageLog pageLog)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Page records carry only type, source page, target page and remark, with no level or
            // hero data.
            mJavaClass.CallStatic("initLogT", (int)LogParam.PAGE_TYPE);
            mJavaClass.CallStatic("setPageType", pageLog.type);
            mJavaClass.CallStatic("setPageFrom", pageLog.OriPage);
            mJavaClass.CallStatic("setPageTo", pageLog.GoalPage);
            mJavaClass.CallStatic("setPageRemark", pageLog.remark);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.PAGE_TYPE, "");
        }
        if (InitSet.self.showLog)
            print("界面跳转:初始界面-" + pageLog.OriPage + ",目标界面-" + pageLog.GoalPage);
    }
}
