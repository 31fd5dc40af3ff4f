/*
 * Connects the game to an Android Java SDK class through static calls, and turns the SDK's string
 * replies into runtime feature flags and item grants. Awake sets the static self, keeps the object
 * across scenes and, on Android only, creates the Java class. Every wrapper first checks
 * mJavaClass for null, so elsewhere they return placeholder text, -1 or false, or do nothing.
 * Start requests the pack list, and getPacksListBack sets the flags from the reply's "param"
 * object. initPusePaymentData then rewrites many of the same flags from channel, card type and
 * InitSet switches, so whichever of the two runs later decides the fields both set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;


public class AldeniaManager : MonoBehaviour
{
    /// <summary>
    /// Set to "0" in Awake and replaced only when the pack list reply carries a "datetime" key;
    /// otherwise the previous value stays.
    /// </summary>
    public string dataTime;
    //显示大礼包
    [NonSerialized]
    public bool beShowGift001;
    /// <summary>
    /// Passed to initAPIT once, during Initialize from Awake, so a change made after Awake never
    /// reaches the SDK.
    /// </summary>
    public int appId = 269;
    /// <summary>
    /// Channels for which JudgeChannel returns true, matched by exact string equality;
    /// initPusePaymentData also tests several of these ids, and others, directly.
    /// </summary>
    private string[] ChannelIDs = new string[] { "1000000", "2000000", "0002160", "0001582" };
    //显示不同按钮界面 2017元宵节
    [NonSerialized]
    public bool ShowBtUI;
    //显示二次提示
    [NonSerialized]
    public bool bePopTwice = true;
    //显示角色弹出二次确认
    [NonSerialized]
    public bool bePopRole;
    //大富豪显示
    [NonSerialized]
    public bool ShowBigGold;
    //高概率随机控制
    [NonSerialized]
    public bool RandomControl;
    //4399的按钮和图标要变化
    [NonSerialized]
    public bool is4399;
    /// <summary>
    /// Like the other NonSerialized flags, Unity does not save this; it is set from the pack list
    /// reply and may be overwritten by initPusePaymentData.
    /// </summary>
    [NonSerialized]
    public bool beStationBuy;
    [NonSerialized]
    public bool beRepairBtn;
    /// <summary>
    /// Not read from the pack list reply. Only initPusePaymentData sets it, from
    /// Payment.self.GetBWC and the InitSet test and close switches, and the close switch is applied
    /// last.
    /// </summary>
    [NonSerialized]
    public bool beGetBWC;
    [NonSerialized]
    public bool beLaborDay;
    //小横幅样式
    [NonSerialized]
    public int SmallBtUI;
    [NonSerialized]
    public bool LimitPass;

    /// <summary>
    /// Null until Initialize runs on Android; every SDK wrapper below uses it as the availability
    /// test.
    /// </summary>
    private AndroidJavaClass mJavaClass;
    public static AldeniaManager self;
    string NickName;
    string callBackStr;
    /// <summary>
    /// Caches the SDK answer; an empty answer is asked for again on the next call.
    /// </summary>
    private string channelId = string.Empty;

    /// <summary>
    /// Receives the raw pack list reply, null or empty included, before any parsing.
    /// </summary>
    public static string str = "dddd";

    /// <summary>
    /// Runs after Awake, so on Android the Java class already exists when the pack list is
    /// requested.
    /// </summary>
    private void Start()
    {
        getPacksList();
    }

    void Awake()
    {
        StepLoggerManager.Instance.SendStep(1);
        self = this;
        // Keeps this component alive across scene loads; the callback method names passed in SDK
        // calls belong to it.
        DontDestroyOnLoad(gameObject);
        dataTime = "0";
        self.Initialize();
    }

    public AndroidJavaClass getCls()
    {
        return mJavaClass;
    }

    public void Initialize()
    {
        // Outside Android this returns before creating the class, which leaves every wrapper in
        // its fallback path.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Debug.Log("Aldeniamanager Initialize");
        mJavaClass = new AndroidJavaClass("com.joym.gamecenter.sdk.offline.api.SdkAPI");
        // The using blocks release the UnityPlayer class and activity references once initAPIT
        // returns, while mJavaClass is kept for later calls.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject ja = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("initAPIT", ja, appId, string.Empty);
            
        }
    }

    //360 登录成功，隐藏登录按钮
    public void LoginQHSuccess()
    {
        // Records the login in save data, hides the main-menu button and saves at once, so the
        // button stays hidden after a restart.
        Data.self.beLogin360 = true;
        PanelMainMenu.self.btn360TF.gameObject.SetActive(false);
        Data.self.SetSaveData();
    }

    /// <summary>
    /// Stores the SDK nickname in NickName and returns it after a display prefix; without the Java
    /// class a masked placeholder follows the same prefix.
    /// </summary>
    public string getNickName()
    {
        if (mJavaClass != null)
        {
            NickName = mJavaClass.CallStatic<string>("getNickNameT", new object[] { });
            Debug.Log(NickName);
            return "玩家昵称：" + NickName;
        }
        return "玩家昵称：******";
    }
    public string getChannelID()
    {
        if (string.IsNullOrEmpty(channelId) && mJavaClass != null)
            channelId = mJavaClass.CallStatic<string>("getChannelId", new object[] { });
        return channelId;
    }

    /// <summary>
    /// True only when the SDK channel id exactly equals an entry of ChannelIDs; for example
    /// "2000000" gives true, and an empty or unknown id gives false.
    /// </summary>
    public bool JudgeChannel()
    {
        //是否为定制渠道用户
        channelId = getChannelID();
        if (string.IsNullOrEmpty(channelId))
        {
            return false;
        }
        for (int i = 0; i < ChannelIDs.Length; i++)
        {
            if (channelId == ChannelIDs[i])
            {
                return true;
            }
        }
        return false;

    }
    
    public string GetUserId()
    {
        if (mJavaClass != null)
        {
            return mJavaClass.CallStatic<string>("getUid", new object[] { });
        }
        return "******";
    }

    public void updateNickName(string nickName)
    {
        if (mJavaClass != null)
        {
            // The second argument names updateNameBack, the empty handler below, as the reply
            // target.
            mJavaClass.CallStatic("updateNickNameT", new object[] { nickName, "updateNameBack" });
        }

    }

    public void ShowKeFu()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showKefu", new object[] { });
        }
    }

    public void updateNameBack(string str)
    {
    }
    /// <summary>
    /// Sends the code with getCdkeyBack as the reply target. The panel is closed whatever the
    /// branch, so the result appears only as a tip from getCdkeyBack.
    /// </summary>
    public void getCdKey(string cdkey)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getCDKeyT", new object[] { cdkey, "getCdkeyBack" });
        }
        else
        {
            PanelMainMenu.self.cdKeyPanel.closePanel();
        }
        PanelMainMenu.self.cdKeyPanel.closePanel();
    }

    /// <summary>
    /// Expects JSON with an int "status" and a "data" array of underscore-separated strings. Only
    /// status 1 grants anything, and only entries whose first field is "1".
    /// </summary>
    public void addUserItem(string value)
    {
        JsonData jd = JsonMapper.ToObject(value);
        int status = (int)jd["status"];

        if (status == 1)
        {
            var dataArray = jd["data"];

            for (int j = 0; j < dataArray.Count; j++)
            {
                string str = dataArray[j].ToString();
                string[] arr = str.Split('_');
                if (arr[0] == "1")
                {
                    addData(arr);
                }
            }
        }
    }

    //优惠计费点
    public void discount(string value)
    {
        // Reads "chargeId" as the charge point. Grants and the charge log happen only if
        // Payment.self.SetBuy invokes the callback. Here "data" is one comma-separated string, not
        // an array; for example "1_a_b_c,2_d_e_f" grants only the first entry.
        JsonData jd = JsonMapper.ToObject(value);
        int status = (int)jd["chargeId"];
        Payment.self.SetBuy(status, () =>
        {
            string receiveDataStr = jd["data"].ToString();
            string[] strArray = receiveDataStr.Split(',');
            foreach (var s in strArray)
            {
                //颁发物品
                string[] arr = s.Split('_');
                if (arr[0] == "1")
                {
                    addData(arr);
                }

            }
            
            // Level 0 is passed, and ChargeLog looks up the price for this id in PaymentData.
            ChargeLog log = new ChargeLog(status, 0);
            Logment.self.setCharge(log);
        });
    }

    public void getCdkeyBack(string backStr)
    {
        // The substring test skips JSON parsing for replies without "status". A reply that fails
        // either test, or has a status other than 1, ends in the error tip below.
        if (backStr.Contains("status"))
        {
            JsonData jd = JsonMapper.ToObject(backStr);
            if (((IDictionary)jd).Contains("status"))
            {
                int status = (int)jd["status"];

                if (status == 1)
                {
                    var dataArray = jd["data"];

                    var getStr = "恭喜您获得";
                    for (int j = 0; j < dataArray.Count; j++)
                    {
                        string str = dataArray[j].ToString();

                        //1_1300001_1_1  1_额外功能Id_功能等级 数量
                        string[] arr = str.Split('_');
                        // Accepts types "1" and "3", while the other grant callbacks accept only
                        // "1".
                        if (arr[0] == "1" || arr[0] == "3")
                        {
                            getStr += addData(arr);
                            // The comma depends on array position; for example three granted
                            // entries give the prefix followed by "A,B,C".
                            if (j < dataArray.Count - 1)
                            {
                                getStr += ",";
                            }
                        }
                    }
                    UiMgr.self.panelShowTips.ShowWordTips(getStr);
                    return;
                }
            }
        }
        UiMgr.self.panelShowTips.ShowWordTips("兑换码错误！");
    }
    /// <summary>
    /// 0_1_1等级_1数量
    /// </summary>
    /// <param name="data"></param>
    private string addData(string[] data)
    {
        // Returns the display text from Data.self.ShowKeyAchieve; getCdkeyBack appends it to its
        // message, and the other callers ignore it.
        return Data.self.ShowKeyAchieve(data);
    }
    public void getPacksList()
    {
        if (mJavaClass != null)
        {
            // The reply is routed to getPacksListBack by the name passed here.
            mJavaClass.CallStatic("getPacksListT", new object[] { "getPacksListBack" });
        }
    }
    public void getPacksListBack(string backStr)
    {
        str = backStr;
        if (string.IsNullOrEmpty(backStr))
        {
            return;
        }
        #region each
        // The reply must be a JSON object holding a "param" object; each flag below is read from
        // that object.
        JsonData jd = JsonMapper.ToObject(backStr);
        JsonData param = jd["param"];
        print(param.ToString());
        // Most flags are on for any present value other than "0", and off when the key is missing;
        // for example "ShowBtUI":"2" gives true.
        if (((IDictionary)param).Contains("ShowBtUI") && param["ShowBtUI"].ToString() != "0")
        {
            ShowBtUI = true;
        }
        else
        {
            ShowBtUI = false;
        }
        // The reverse rule: bePopTwice stays true unless the key is present and exactly "0".
        if (((IDictionary)param).Contains("bePopTwice") && param["bePopTwice"].ToString() == "0")
        {
            bePopTwice = false;
        }
        else
        {
            bePopTwice = true;
        }
        if (((IDictionary)param).Contains("bePopRole") && param["bePopRole"].ToString() != "0")
        {
            bePopRole = true;
        }
        else
        {
            bePopRole = false;
        }
        if (((IDictionary)param).Contains("ShowBigGold") && param["ShowBigGold"].ToString() != "0")
        {
            ShowBigGold = true;
        }
        else
        {
            ShowBigGold = false;
        }
        //高概率随机控制
        if (((IDictionary)param).Contains("RandomControl") && param["RandomControl"].ToString() != "0")
        {
            RandomControl = true;
        }
        else
        {
            RandomControl = false;
        }
        if (((IDictionary)param).Contains("is4399") && param["is4399"].ToString() != "0")
        {
            is4399 = true;
        }
        else
        {
            is4399 = false;
        }
        if (((IDictionary)param).Contains("beStationBuy") && param["beStationBuy"].ToString() != "0")
        {
            beStationBuy = true;
        }
        else
        {
            beStationBuy = false;
        }
        if (((IDictionary)param).Contains("beRepairBtn") && param["beRepairBtn"].ToString() != "0")
        {
            beRepairBtn = true;
        }
        else
        {
            beRepairBtn = false;
        }
        if (((IDictionary)param).Contains("beLaborDay") && param["beLaborDay"].ToString() != "0")
        {
            beLaborDay = true;
        }
        else
        {
            beLaborDay = false;
        }
        if (((IDictionary)param).Contains("LimitPass") && param["LimitPass"].ToString() != "0")
        {
            LimitPass = true;
        }
        else
        {
            LimitPass = false;
        }
        if (((IDictionary)param).Contains("SmallBtUI"))
        {
            if (param["SmallBtUI"].ToString().Equals("1"))
            {
                SmallBtUI = 1;
            }
            else if(param["SmallBtUI"].ToString().Equals("2"))
            {
                SmallBtUI = 2;
            }
            else
            {
                SmallBtUI = 0;
            }
        }
        else
        {
            SmallBtUI = 0;
        }
        if (((IDictionary)param).Contains("datetime"))
        {
            dataTime = param["datetime"].ToString();
        }
        if (((IDictionary)param).Contains("ShowGiftsbox"))
        {
            // The gift box section is passed on as its raw string, without further parsing here.
            ShowGiftBox.self.GetShowGiftBoxData(param["ShowGiftsbox"].ToString());
        }
        #endregion
    }
    public void getAddRank(string type)
    {
        if (mJavaClass != null)
        {
            // The reply target getRankBack is an empty handler.
            mJavaClass.CallStatic("getAddRankT", new object[] { type, "getRankBack" });
        }

    }
    private void getRankBack(string str)
    {

    }

    public void setGameData(int score, int time, int distance, int deadRoadName, int otherScore, int baseScore)
    {
        if (mJavaClass != null)
        {
            // uploadRankDataT is issued first, then the six setters, in this fixed order within
            // one call.
            mJavaClass.CallStatic("uploadRankDataT", new object[] { string.Empty });
            //分数
            mJavaClass.CallStatic("setGameScore", new object[] { score });
            //时间
            mJavaClass.CallStatic("setGameTime", new object[] { time });
            //里程
            mJavaClass.CallStatic("setGameDistance", new object[] { distance });
            //已死亡的关卡数目
            mJavaClass.CallStatic("setGameDeadRoadName", new object[] { deadRoadName });
            //其他积分
            mJavaClass.CallStatic("setGameOtherScore", new object[] { otherScore });
            //基础积分
            mJavaClass.CallStatic("setGameBaseScore", new object[] { baseScore });
        }
    }

    // 昨日积分(里程) 昨日充值 总充值 等级（当前关卡） 昨日使用道具个数
    public void setActivityUI(int score, int dayCharge, int totalPrice, int level,string prop)
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("setPlayerScore", new object[] { score });
            mJavaClass.CallStatic("setPlayerDayCharge", new object[] { dayCharge });
            mJavaClass.CallStatic("setPlayerTotalPrice", new object[] { totalPrice });
            mJavaClass.CallStatic("setPlayerLevel", new object[] { level });
            // prop is sent as a string, while the other four values go as ints.
            mJavaClass.CallStatic("setPlayerDropCount", new object[] { prop });
        }
    }

    public void getAcyivityUI()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getAdPage", new object[] { });
        }
    }

    public void showActivityPanel(int uiPos )
    {
        if (mJavaClass!= null)
        {
            mJavaClass.CallStatic("showInitAdByPositionT", new object[] { uiPos });
        } 
    }
    //  邮箱系统

    public void GetNeverReadMailNum()
    {
        //获取未读邮件数量
        PanelMainMenu.self.showEmailNum();
    }

    public void SetShowMail()
    {
        if (mJavaClass!= null)
        {
            mJavaClass.CallStatic("getMailPage");
        } 
    }

    public int GetUnReadMailNum()
    {
        if (mJavaClass != null)
        {
           return mJavaClass.CallStatic<int>("getNeverReadMailNum", new object[] { });
        }
        // -1 marks that the SDK is unavailable, so callers can tell it apart from a real count of
        // zero.
        return -1;
    }

    public bool GetActivityPage()
    {
        // Returns false silently when the SDK is unavailable, but shows a tip when the SDK reports
        // no activity.
        if (mJavaClass != null)
        {
            bool getAc = mJavaClass.CallStatic<bool>("getActivityPage", new object[] { });
            if (!getAc)
            {                
                UiMgr.self.panelShowTips.ShowWordTips("暂无活动，敬请期待！");
                return false;
            }
            return true;
        }
        return false;
    }
    //只用来处理平台方返回的给道具
    public void giveUserReward(string value)
    {
        // Uses the same parsing and type filter as addUserItem.
        JsonData jd = JsonMapper.ToObject(value);
        int status = (int)jd["status"];

        if (status == 1)
        {
            var dataArray = jd["data"];

            for (int j = 0; j < dataArray.Count; j++)
            {
                string str = dataArray[j].ToString();
                string[] arr = str.Split('_');
                if (arr[0] == "1")
                {
                    addData(arr);
                }
                
            }
        }
    }
    
    

    //精简支付界面和计费点
    public void initPusePaymentData()
    {
        //刷包逻辑和设置
        
        if (self.JudgeChannel())
        {
            ShowBtUI = false;
            bePopTwice = true;
            //弹出角色确认界面
            bePopRole = false;
            //大富豪功能
            ShowBigGold = false;
            //高概率随机控制
            RandomControl = false;
            InitSet.self.BeDisappearLottery = true;
            is4399 = false;
            if(Payment.self.GetPcardType().Equals(PaymentSDK.CU) &&(getChannelID().Equals("2000000")))
            {
                PanelBuyMonth.BeShowBuyMonthGift = true;
            }
            else
            {
                PanelBuyMonth.BeShowBuyMonthGift = false;
            }
            if (Payment.self.GetPcardType().Equals(PaymentSDK.CM))
            {
                if (getChannelID().Equals("1000000") || getChannelID().Equals("0001582"))
                {
                    beShowGift001 = true;
                }
                else
                {
                    beShowGift001 = false;
                }
            }
            else
            {
                beShowGift001 = false;
            }
            beStationBuy = false;
            beRepairBtn = false;
            beGetBWC = false;
            //小横幅 无时间限制
            SmallBtUI = 0;
        }
        else
        {
            Debug.LogError("手机卡 === " + Payment.self.GetPcardType());
            Debug.LogError("渠道号 === " + getChannelID());
            // Other channels keep the reply's flags. The month gift shows for a CU card unless the
            // channel is one of the three excluded ids.
            if (Payment.self.GetPcardType().Equals(PaymentSDK.CU) && (!getChannelID().Equals("0000066")) && (!getChannelID().Equals("0002494")) && (!getChannelID().Equals("0001091")))
            {
                PanelBuyMonth.BeShowBuyMonthGift = true;


            }
            else
            {
                PanelBuyMonth.BeShowBuyMonthGift = false;
            }
            if (Payment.self.GetPcardType().Equals(PaymentSDK.CM))
            {
                beShowGift001 = true;
            }
            else
            {
                beShowGift001 = false;
            }
            if (getChannelID().Equals("0002275") || getChannelID().Equals("0001142"))
            {
                ShowBtUI = false;
            }
            // This branch can only set beGetBWC to true, never clear it.
            if (Payment.self.GetBWC())
            {
                beGetBWC = true;
            }
        }
        // Both are cleared unless the card is CM, the channel is not one of the listed ids and the
        // player is not a billing user.
        if ((!Payment.self.GetPcardType().Equals(PaymentSDK.CM))||getChannelID().Equals("2000000")||getChannelID().Equals("0002160")||getChannelID().Equals("0001142")||getChannelID().Equals("0001062") || getChannelID().Equals("0002427")||getChannelID().Equals("1000000") ||getChannelID().Equals("0001582")||Payment.beBillingUsers)
        {
            LimitPass = false;
            Payment.beNeedMemoryCard = false;
        }
        else
        {
            if (InitSet.self.beShowLimitBox)
            {
                LimitPass = true;
            }
            // Persisted in PlayerPrefs; a missing key reads as 0, which means false.
            Payment.beNeedMemoryCard = PlayerPrefs.GetInt("beNeedMemoryCard") != 0;
            // Trips when savePassChapterI is -1 or lower, and stores 1 so the flag holds on later
            // runs.
            if (!Payment.beBillingUsers && Data.self.savePassChapterI + 1 <= 0)
            {
                Payment.beNeedMemoryCard = true;
                PlayerPrefs.SetInt("beNeedMemoryCard", Payment.beNeedMemoryCard == false ? 0 : 1);
            }
            // savePassChapterI + 2 > 1 holds for savePassChapterI of 0 or more; for example 0
            // gives 2 > 1, which clears LimitPass when no memory card is needed.
            if (Data.self.savePassChapterI + 2 > 1 && !Payment.beNeedMemoryCard)
            {
                LimitPass = false;
            }
        }
        // Test switch that forces the display flags on after all the channel logic, overriding it.
        if (InitSet.self.popUpPayment)
        {
            ShowBtUI = true;
            //显示二次提醒界面
            bePopTwice = true;
            //弹出角色确认界面
            bePopRole = true;
            //大富豪功能
            ShowBigGold = true;
            PanelBuyMonth.BeShowBuyMonthGift = true;
            //高概率随机控制
            RandomControl = true;
            is4399 = true;
            beShowGift001 = true;
            beStationBuy = true;
            beRepairBtn = true;
        }
        if (InitSet.self.beShowLabourDay)
        {
            beLaborDay = true;
        }
        if (InitSet.self.beTestBWC)
        {
            beGetBWC = true;

        }
        // Checked after beTestBWC, so when both switches are set, beGetBWC ends false.
        if (InitSet.self.beCloseBWC)
        {
            beGetBWC = false;

        }
        // The 4399 styling survives only in V_4399 and 通用 builds.
        if(InitSet.self.buildChannel !=BuildChannnel.V_4399 && InitSet.self.buildChannel != BuildChannnel.通用)
        {
            is4399 = false;
        }
    }

    public void Get4399SignPage()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("getSignPage", new object[] { });
        }
    }

}
