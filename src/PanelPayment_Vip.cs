/*
 * Defines three purchase panels, one per VIP tier. They share one shape and differ only in panel
 * name, the saved ownership flag they check, and the index passed to PanelVip.BuyVip. Each is
 * opened through a static OpenPanel that fetches the panel from UiMgr on first use and caches it
 * in self until the object is destroyed. When opened from a game-success flow, the panel pauses
 * time; closing it resumes time and goes on to the chapter-end story dialog or, if none opens, the
 * game-success panel. Both buy buttons start the same purchase through Payment.self.SetBuy, whose
 * callback grants the tier, logs the charge and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;//1,使用UGUI类库首先要写这句话

public class PanelVip_Diamond : PanelBase
{
    private const string panelName = "PanelVip_Diamond";

    public static PanelVip_Diamond self;
    public int sdkID;

    public Button btnBack;
    public Button btnVIP_YG;
    public Button btnVIP_KS;

    /// <summary>
    /// True when the panel was opened from a game-success flow; decides whether exitPanel unpauses
    /// and chains to the next panel.
    /// </summary>
    bool beGameSuccessPop;

    public static void OpenPanel(bool gamesuccesspop)
    {
        if (self == null)
        {
            Transform tf = UiMgr.self.GetPanel(panelName);
            // Cached here and cleared in OnDestroy, so a destroyed panel is fetched again on the
            // next open.
            self = tf.GetComponent<PanelVip_Diamond>();
        }
        // openPanel runs on every call, so each open re-reads the ownership flag and resets the
        // pause mode.
        self.openPanel(gamesuccesspop);
    }

    public void Awake()
    {
        AddEventListener(btnBack.gameObject, btnVIP_KS.gameObject, btnVIP_YG.gameObject);
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool gamesuccesspop)
    {
        gameObject.SetActive(true);
        beGameSuccessPop = gamesuccesspop;
        ShowDetials();

        if (beGameSuccessPop)
        {
            // This pause is paired with the unpause in exitPanel under the same flag.
            TimeScale.SetPause(true);
        }

    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(false);
            // If a chapter-end story dialog opens, the game-success panel is not opened here.
            if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd))
                return;
            PanelGameSuccess.OpenPanel();
        }
    }

    void ShowDetials()
    {
        // Both buy buttons are hidden once saveVip2 is set.
        btnVIP_YG.gameObject.SetActive(!Data.self.saveVip2);
        btnVIP_KS.gameObject.SetActive(!Data.self.saveVip2);
    }



    //3, 覆盖父类中的OnButtonClick方法来响应按钮事件      
    protected override void OnButtonClick(GameObject go)
    {
        // Every click here plays the back sound, including clicks on the purchase buttons.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnVIP_YG.gameObject || go == btnVIP_KS.gameObject)
        {
            BtnVIP();
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnVIP()
    {
        // Tier already owned, so no purchase is started.
        if (Data.self.saveVip2)
            return;
        // The callback refreshes the buttons before closing, and logs the charge with this panel's
        // sdkID and 1.
        Payment.self.SetBuy(sdkID, () =>
        {
            // Index 1 for this panel; the Gold panel uses 0 and the ZhiZun panel uses 2.
            PanelVip.BuyVip(1);
            ShowDetials();

            ChargeLog charge = new ChargeLog(sdkID, 1);
            Logment.self.setCharge(charge);
            exitPanel();

        });
    }

}



/// <summary>
/// Same flow as PanelVip_Diamond, keyed to saveVip1 and BuyVip(0).
/// </summary>
public class PanelVip_Gold : PanelBase
{
    private const string panelName = "PanelVip_Gold";

    public static PanelVip_Gold self;
    public int sdkID;

    public Button btnBack;
    public Button btnVIP_YG;
    public Button btnVIP_KS;

    bool beGameSuccessPop;

    public static void OpenPanel(bool gamesuccesspop)
    {
        if (self == null)
        {
            Transform tf = UiMgr.self.GetPanel(panelName);
            self = tf.GetComponent<PanelVip_Gold>();
        }
        self.openPanel(gamesuccesspop);
    }

    public void Awake()
    {
        AddEventListener(btnBack.gameObject, btnVIP_KS.gameObject, btnVIP_YG.gameObject);
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool gamesuccesspop)
    {
        gameObject.SetActive(true);
        beGameSuccessPop = gamesuccesspop;
        ShowDetials();

        if (beGameSuccessPop)
        {
            TimeScale.SetPause(true);
        }

    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(false);
            if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd))
                return;
            PanelGameSuccess.OpenPanel();
        }
    }

    void ShowDetials()
    {
        btnVIP_YG.gameObject.SetActive(!Data.self.saveVip1);
        btnVIP_KS.gameObject.SetActive(!Data.self.saveVip1);
    }

    //3, 覆盖父类中的OnButtonClick方法来响应按钮事件      
    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnVIP_YG.gameObject || go == btnVIP_KS.gameObject)
        {
            BtnVIP();
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnVIP()
    {
        if (Data.self.saveVip1)
            return;
        Payment.self.SetBuy(sdkID, () =>
		{
            PanelVip.BuyVip(0);
            ShowDetials();

            ChargeLog charge = new ChargeLog(sdkID, 1);
            Logment.self.setCharge(charge);
            exitPanel();

		});
    }

}

/// <summary>
/// Same flow again, keyed to saveVip3 and BuyVip(2).
/// </summary>
public class PanelVip_ZhiZun : PanelBase
{
    private const string panelName = "PanelVip_ZhiZun";

    public static PanelVip_ZhiZun self;
    public int sdkID;

    public Button btnBack;
    public Button btnVIP_YG;
    public Button btnVIP_KS;

    bool beGameSuccessPop;

    public static void OpenPanel(bool gamesuccesspop)
    {
        if (self == null)
        {
            Transform tf = UiMgr.self.GetPanel(panelName);
            self = tf.GetComponent<PanelVip_ZhiZun>();
        }
        self.openPanel(gamesuccesspop);
    }

    public void Awake()
    {
        AddEventListener(btnBack.gameObject, btnVIP_KS.gameObject, btnVIP_YG.gameObject);
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool gamesuccesspop)
    {
        gameObject.SetActive(true);
        beGameSuccessPop = gamesuccesspop;
        ShowDetials();

        if (beGameSuccessPop)
        {
            TimeScale.SetPause(true);
        }

    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
        if (beGameSuccessPop)
        {
            TimeScale.SetPause(false);
            if (PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_ChapterEnd))
                return;
            PanelGameSuccess.OpenPanel();
        }
    }

    void ShowDetials()
    {
        btnVIP_YG.gameObject.SetActive(!Data.self.saveVip3);
        btnVIP_KS.gameObject.SetActive(!Data.self.saveVip3);
    }

    //3, 覆盖父类中的OnButtonClick方法来响应按钮事件      
    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnVIP_YG.gameObject || go == btnVIP_KS.gameObject)
        {
            BtnVIP();
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnVIP()
    {
        if (Data.self.saveVip3)
            return;
        Payment.self.SetBuy(sdkID, () =>
        {
            PanelVip.BuyVip(2);
            ShowDetials();

            ChargeLog charge = new ChargeLog(sdkID, 1);
            Logment.self.setCharge(charge);
            exitPanel();

        });
    }

}
