/*
 * Bridges a Unity game to an Android payment library, reached through the Java class
 * com.dorteza.PaymentSdkV2.PaymentJoy. PaymentSDK is a lazily created singleton that holds that
 * Java class and passes each call across, handing over the current Unity activity where the Java
 * method takes it. Payment is a persistent MonoBehaviour that starts the SDK in Awake and starts a
 * charge through SetBuy or SetBigBuy. It stores the callbacks for that charge, and handleResult
 * later settles it by recording spending and running the success or failure callback. Off Android,
 * the wrappers skip the Java side and return fixed defaults, and purchases succeed at once.
 */
using UnityEngine;

#region 计费
/// <summary>
/// Shared result codes: the int codes fit the shape of PaymentSDK.getResult, and the string codes
/// fit the string that handleResult compares against.
/// </summary>
public class PaymentResultCode
{
    public const int PAYMENT_SUCCESS = 1;
    public const int PAYMENT_FAILED = 2;
    public const int PAYMENT_NORESULT = -1;
    public const string CHARGE_SUCCESS = "1";
    public const string CHARGE_FAILED = "2";
}
/// <summary>
/// Wraps the Java payment class behind a single instance. Every member except initPaymentSDK calls
/// through mJavaClass.
/// </summary>
public class PaymentSDK
{
    private static PaymentSDK mInstance = null;

    public static string CM = "CM";
    public static string CT = "CT";
    public static string CU = "CU";
    public static string NOSIM = "NOSIM";
    private PaymentSDK() { }
    /// <summary>
    /// Created on first access, so all callers share one instance and therefore one mJavaClass and
    /// one isCreated flag.
    /// </summary>
    public static PaymentSDK getInstance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PaymentSDK();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Assigned only in initPaymentSDK, so every other call into PaymentSDK needs that method to
    /// have run first; otherwise mJavaClass is null.
    /// </summary>
    AndroidJavaClass mJavaClass;
    private bool isCreated = false;
    /// <summary>
    /// The isCreated guard makes repeat calls only log and return, so the Java onCreate runs at
    /// most once per process.
    /// </summary>
    public void initPaymentSDK()	//初始化
    {
        if (isCreated)
        {
            Debug.Log("already created");
            return;
        }
        // The flag is set before the Java objects are built, so if construction throws, later
        // calls still return early and mJavaClass stays null.
        isCreated = true;
        mJavaClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
        // The current Unity activity is read from UnityPlayer.currentActivity and disposed with
        // the using block once the Java call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("onCreate", jo);
        }
    }

    /// <summary>
    /// Only starts the charge; the outcome is not returned here and comes back later as a string
    /// through Payment.handleResult.
    /// </summary>
    public void doCharge(int chargeIndex)	//计费接口
    {
        mJavaClass.CallStatic("doCharge", chargeIndex);
    }

    /// <summary>
    /// Same as the single-argument form, but also forwards a channel string to the Java doCharge
    /// overload.
    /// </summary>
    public void doCharge(int chargeIndex,string channel)	//计费接口
    {
        mJavaClass.CallStatic("doCharge", chargeIndex,channel);
    }

    public int getResult(int chargeIndex)
    {
        return mJavaClass.CallStatic<int>("getResult", chargeIndex);
    }

    public void exitGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("exitGame", jo);
        }
    }
    public bool haveMoreGame()		//是否有更多游戏
    {
        return mJavaClass.CallStatic<bool>("haveMoreGame");
    }

    public void pause()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("pause", jo);
        }
    }

    public void startMoreGame()		//是否有更多游戏弹框
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("startMoreGame", jo);
        }
    }

    public bool isMusic()	//是否需要背景音乐
    {
        return mJavaClass.CallStatic<bool>("isMusicon");
    }

    /// <summary>
    /// Payment.Awake passes "JavaInterface", the name the Java side is given to report back to.
    /// </summary>
    public void setHandleName(string name)
    {
        mJavaClass.CallStatic("setHandleName", name);
    }

    public bool isHavaInternet()	//是否有网络
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return mJavaClass.CallStatic<bool>("IsHaveInternet", jo);
        }
    }
    public bool isCT()	//电信才有弹框
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return mJavaClass.CallStatic<bool>("isCT");
        }
    }

    public bool isCMuser()	//该sdk是游客sdk还是体验sdk
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return mJavaClass.CallStatic<bool>("isCMuser");
        }
    }

    public string GetPcardType()	//判断用户运营商
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return mJavaClass.CallStatic<string>("getPcardType", jo);
        }
    }

    public void initOperator()	//初始化运营商
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("initOperator", jo);
        }
    }

    public void setMobileNet()	//切换手机数据网络
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // Always passes true as the second argument, so this wrapper can only request the
            // mobile data switch in one direction.
            mJavaClass.CallStatic("setMobileNet", jo, true);
        }
    }

    public string GetPayType()	//获取计费类型
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return mJavaClass.CallStatic<string>("getPayType");
        }
    }

    public bool GetBWC()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return mJavaClass.CallStatic<bool>("getBwc");
        }
    }
}

#endregion
/// <summary>
/// Unity-side entry point for purchases. Its static self field lets other code reach the single
/// live object that Awake registers.
/// </summary>
public class Payment : MonoBehaviour
{
    public static Payment self;

    /// <summary> 是否开启计费(对计费点进行隐藏) </summary>
    public static bool beBillingUsers;

    /// <summary> 是否需要存档卡 </summary>
    public static bool beNeedMemoryCard;

    /// <summary>
    /// Callbacks for the charge currently in flight. Each new purchase overwrites them, so only the
    /// latest charge's callbacks ever run.
    /// </summary>
    private System.Action paySucceedAction;
    private System.Action payLoseAction;

    [System.NonSerialized]
    public bool isPaying = false;

    /// <summary>
    /// Charge index of the latest purchase. handleResult uses it to price the amount to record.
    /// </summary>
    private int payPointI;

    /// <summary>
    /// DontDestroyOnLoad keeps this object, and the Java link it sets up, alive across scene loads.
    /// On Android the SDK is started and its handle name set, in that order.
    /// </summary>
    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
        if (Application.platform == RuntimePlatform.Android)
        {
            PaymentSDK.getInstance.initPaymentSDK();
            PaymentSDK.getInstance.setHandleName("JavaInterface");
        }

        // Restores beBillingUsers from PlayerPrefs, where a stored 1 means true and a missing key
        // means false. beNeedMemoryCard is written in handleResult but not restored here.
        beBillingUsers = PlayerPrefs.GetInt("beBillingUsers", 0) == 1;
    }

    /// <summary>
    /// Receives the outcome of a charge. Only the string "1" counts as success, and any other
    /// value, null included, takes the failure branch.
    /// </summary>
    public void handleResult(string result)
    {
        if (InitSet.self.showLog)
        {
            print("计费回调  resule == " + result);
        }

        // isPaying is cleared before branching, so a new purchase can start even if a callback
        // below throws.
        isPaying = false;
        if (result == "1")
        {

            // Keeps a per-day spending total. For example, with a price of 6: if the last payment
            // was on today's day of the year and the total was 10, it becomes 16; on a different
            // day the total restarts at 6 and the stored day is updated.
            if (Data.self.saveLastPayDayOfYear == System.DateTime.Now.DayOfYear)
            {
                // The float price is cast to int, so a fractional price such as 0.5 is recorded as
                // 0.
                Data.self.saveDayPayRmbNum += (int)GetRmb(payPointI);
            }
            else
            {
                Data.self.saveLastPayDayOfYear = System.DateTime.Now.DayOfYear;
                Data.self.saveDayPayRmbNum = (int)GetRmb(payPointI);
            }
            // Running lifetime total, added on every successful charge regardless of the day.
            Data.self.saveAllPayRmbNum += (int)GetRmb(payPointI);

            if (paySucceedAction != null)
            {
                paySucceedAction();
            }
            // A successful payment marks the player as a billing user and clears the memory-card
            // flag, and both are saved to PlayerPrefs right away.
            beBillingUsers = true;
            PlayerPrefs.SetInt("beBillingUsers", beBillingUsers ? 1 : 0);
            AldeniaManager.self.LimitPass = false;
            beNeedMemoryCard = false;
            PlayerPrefs.SetInt("beNeedMemoryCard", beNeedMemoryCard ? 1 : 0);
        }
        else
        {
            // On failure, an open PanelRMBTips is closed through its back button before the
            // lottery is notified and the failure callback, if any, runs.
            if (PanelRMBTips.bePanelActive())
            {
                PanelRMBTips.self.BtnBack();
            }
            PanelLotteryModule.SetPaymentFailLottery();
            if (payLoseAction != null)
            {
                payLoseAction();
            }
        }
    }

    /// <summary>
    /// Looks up a charge index's Price in PaymentData. An index with no entry prices at 0, so no
    /// money is added to the totals.
    /// </summary>
    private float GetRmb(int payPointI)
    {
        if (PaymentData.self.DicData.ContainsKey(payPointI))
        {
            return PaymentData.self.DicData[payPointI].Price;
        }
        return 0;
    }

    /// <summary>
    /// 计费接口
    /// </summary>
    /// <param name="index"></param>
    public void SetBuy(int index, System.Action succeedAction)
    {
        // While a charge is pending the call is silently dropped, and neither callback runs for
        // the dropped request.
        if (isPaying)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            // Callbacks and payPointI are stored before doCharge so they are in place when
            // handleResult reports the result. payLoseAction is set to null, so a failure here
            // runs no caller code.
            paySucceedAction = succeedAction;
            payLoseAction = null;
            SetPaying();
            payPointI = index;
            PaymentSDK.getInstance.doCharge(index);
        }
        else
        {
            // Off Android the purchase succeeds at once, and no spending or billing-user state is
            // recorded.
            succeedAction();
        }
    }

    /// <summary>
    /// 大额计费接口
    /// </summary>
    /// <param name="index"></param>
    /// <param name="channel"></param>
    public void SetBigBuy(int index, string channel, System.Action succeedAction)
    {
        // Works like SetBuy, but sends a channel string through the two-argument doCharge; a
        // failure runs no caller callback.
        if (isPaying)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            paySucceedAction = succeedAction;
            payLoseAction = null;
            SetPaying();
            payPointI = index;
            PaymentSDK.getInstance.doCharge(index,channel);
        }
        else
        {
            succeedAction();
        }
    }

    /// <summary>
    /// 计费接口
    /// </summary>
    /// <param name="index"></param>
    public void SetBuy(int index, System.Action succeedAction, System.Action loseAction)
    {
        // Variant of SetBuy that also stores loseAction, which handleResult runs on any result
        // other than "1".
        if (isPaying)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            paySucceedAction = succeedAction;
            payLoseAction = loseAction;
            SetPaying();
            payPointI = index;
            PaymentSDK.getInstance.doCharge(index);
        }
        else
        {
            succeedAction();
        }
    }

    /// <summary>
    ///退出游戏接口
    /// </summary>
    public void ExitGame()	//退出游戏接口
    {
        // Game data is saved and then reloaded before the Java exitGame is called.
        Data.self.SetSaveData();
        Data.self.SetLoadData();
        // Builds its own reference to the Java class instead of using PaymentSDK, so this path
        // does not depend on initPaymentSDK having run.
        AndroidJavaClass jc = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jc.CallStatic("exitGame", jo1);
        }
    }

    #region 似乎目前没有用到
    /// <summary>
    /// 关于游戏
    /// </summary>
    /// <returns></returns>
    public string GetAbout()	//关于游戏
    {
        // Fetches text from the Java side. The activity is obtained but is not passed to
        // getaboutstr.
        AndroidJavaClass jc = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return jc.CallStatic<string>("getaboutstr");
        }
    }

    /// <summary>
    /// 帮助
    /// </summary>
    /// <returns></returns>
    public string GetHelp()	//帮助
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            return jc.CallStatic<string>("gethelpstr");
        }
    }
    #endregion

    /// <summary>
    /// 是否需要背景音乐
    /// </summary>
    /// <returns></returns>
    public bool GetIsMusicOn()
    {
        // Off Android, music defaults to on.
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaymentSDK.getInstance.isMusic();
        }
        return true;
    }

    /// <summary>
    /// 是否有更多游戏
    /// </summary>
    /// <returns></returns>
    public bool GetIsMoreGame()	//是否有更多游戏
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaymentSDK.getInstance.haveMoreGame();
        }
        return false;
    }

    /// <summary>
    /// 是否有更多游戏弹框
    /// </summary>
    public void SetMoreGame()	//是否有更多游戏弹框
    {
        // The popup is started only on Android and only when the Java side reports more games.
        if (Application.platform == RuntimePlatform.Android && GetIsMoreGame())
        {
            PaymentSDK.getInstance.startMoreGame();
        }
    }

    /// <summary>
    /// 开启是否有网络
    /// </summary>
    /// <returns></returns>
    public bool GetIsHavaInternet()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaymentSDK.getInstance.isHavaInternet();
        }
        return true;
    }

    #region 似乎目前没有用到
    public void InitOperator()	//运营商接口
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            PaymentSDK.getInstance.initOperator();
        }
    }

    public void SetMobileNet()	//切换手机网络
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            PaymentSDK.getInstance.setMobileNet();
        }
    }
    #endregion

    /// <summary>
    /// 计费类型
    /// </summary>
    /// <returns></returns>
    public string GetPayType()	//获取计费类型
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaymentSDK.getInstance.GetPayType();
        }
        // Off Android this returns the fixed string "SMS".
        return "SMS";
    }

    #region 似乎目前没有用到
    public bool GetIsCT()	//电信才有弹框
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaymentSDK.getInstance.isCT();
        }
        return false;
    }

    public bool GetIsCMuser()	//该sdk是游客sdk还是体验sdk
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaymentSDK.getInstance.isCMuser();
        }
        return false;
    }

    public string GetPcardType()	//判断用户运营商
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaymentSDK.getInstance.GetPcardType();
        }
        // Off Android this reports PaymentSDK.NOSIM as the carrier type.
        return PaymentSDK.NOSIM;
    }
    #endregion

    /// <summary>
    /// 计费无响应时自动挡掉计费指令
    /// </summary>
    public void SetPaying()
    {
        // Blocks new purchases until handleResult runs or PayingDelay finishes, whichever comes
        // first.
        isPaying = true;
        StartCoroutine(PayingDelay());
    }

    /// <summary>
    /// 计费delay
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator PayingDelay()
    {
        // Waits on whatever Data.self.GameDelayTime(1) yields, then clears isPaying, so a charge
        // the SDK never answers does not block purchases for good. A late handleResult still runs
        // the stored callbacks.
        yield return Data.self.GameDelayTime(1);
        isPaying = false;
    }

    public bool GetBWC()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Off Android this returns false.
            return PaymentSDK.getInstance.GetBWC();
        }
        return false;
    }

}
