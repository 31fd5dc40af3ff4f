/*
 * Holds inspector switches for the build in a singleton that survives scene loads, and acts on two
 * of them at startup. When showGift is set it passes showGiftStr to ShowGiftBox, and when
 * beClearAllData is set it deletes every PlayerPrefs key.
 */
using UnityEngine;
using KV;

public class InitSet : MonoBehaviour
{
    public static InitSet self = null;

    [CNName("清除存档")]
    public bool beClearAllData = false;

    [CNName("屏蔽教学")]
    public bool beCancleTeach = false;

    [CNName("屏蔽对话")]
    public bool beCancleDialog = false;

    [CNName("任意关可玩")]
	public bool passAllChapter = false;

	[CNName("测试服务器开关")]
	public bool popUpPayment = false;

    [CNName("屏蔽试用角色")]
    public bool beUnTryRole = false;

	[CNName("测试弹特殊礼包")]
	public bool showGift = false;

    [VisibilityWithBool("showGift", true)]
    public string showGiftStr;

    [CNName("屏蔽寻宝")]
    public bool BeDisappearLottery = false;

    [CNName("屏蔽0.01元计费")]
    public bool beDisappear001 = false;

    [CNName("抽奖限制次数")]
    public int LimitLuckNum;

    [CNName("屏蔽无尽模式")]
    public bool beDisappearEndLess = false;

    [CNName("特殊礼包模式")]
    public bool beTestBWC = false;

    [CNName("全部屏蔽特殊礼包模式")]
    public bool beCloseBWC = false;

    [CNName("测试商店特殊礼包模式")]
    public bool beTestGiftInShop = false;

    [CNName("开启五一劳动节模式")]
    public bool beShowLabourDay = false;

    [CNName("移动硬卡")]
    public bool beShowLimitBox = false;

    public bool showLog = false;

    /// <summary>
    /// 是否关闭日志页面
    /// </summary>
    public bool closeLogPage = false;

    public BuildChannnel buildChannel;

    public VersionType versionType;

    public string[] versionName;



    void Awake()
    {
        // Assigned in Awake so any Start method, including this one, can read InitSet.self.
        self = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
		if(self.showGift) {
			ShowGiftBox.self.GetShowGiftBoxData(self.showGiftStr);
		}

        // Wipes saved data on every launch for as long as this switch stays on, after the gift
        // call above has run.
        if (self.beClearAllData)
        {
            PlayerPrefs.DeleteAll();
        }
    }

}
