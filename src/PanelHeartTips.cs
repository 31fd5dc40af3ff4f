/*
 * A buy-energy dialog. The static OpenPanel fetches the panel through UiMgr.GetPanel on first use,
 * caches the component in self, activates it and computes how many points are missing and their
 * diamond cost. Buying checks the diamond balance. If it is enough, the cost is deducted, the
 * meter is refilled through EnargyMgr.updateEnargy, and the purchase is saved and logged. If not,
 * the PanelRMBTips offer with id 13 is shown instead.
 */
using UnityEngine;

using UnityEngine.UI;

public class PanelHeartTips :PanelBase
{
    private const string panelName = "PanelheartTips";

    public static PanelHeartTips self;

    public int HEART_COST_NUM;

    public Text tipWord;
    public SpriteNumber buyHeartNums;
    public SpriteNumber costDiamondNums;

    public Button btnBack;
    public Button btnBuy;

    /// <summary>
    /// The number of points being bought, fixed by the last showDetials call and reused by BtnBuy.
    /// </summary>
    int heartnum;

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform tfMainMenu = UiMgr.self.GetPanel(panelName);
            self = tfMainMenu.GetComponent<PanelHeartTips>();
        }
        self.openPanel();
    }

    void Awake()
    {
        AddEventListener(btnBack.gameObject, btnBuy.gameObject);
        SetControlPhoneBack();
    }

    void OnDestroy()
    {
        // Clearing self makes the next OpenPanel look the panel up again.
        self = null;
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
        showDetials();
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void showDetials()
    {
        tipWord.text = "购买1体力需要" + HEART_COST_NUM + "钻石";
        // Example: MAX_NUM 5, curEnargy 2 and HEART_COST_NUM 10 give 3 points for 30 diamonds.
        heartnum = EnargyMgr.self.MAX_NUM - EnargyMgr.self.curEnargy;
        buyHeartNums.setNumber(heartnum);
        costDiamondNums.setNumber(heartnum * HEART_COST_NUM);
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnBuy.gameObject)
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
        if (Data.self.costMenoyEnough(Constant.T_IitemType.Diamonds, heartnum * HEART_COST_NUM))
        {
            Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, -heartnum * HEART_COST_NUM);
            // Uses updateEnargy, which clamps at MAX_NUM, so buying cannot overfill the meter.
            EnargyMgr.self.updateEnargy(heartnum);
            Data.self.SetSaveData();

            ConsumeLog log = new ConsumeLog(LogmentItemEnum.Item_Heart, CostTypeEnum.Cost_Diamond, heartnum * HEART_COST_NUM, ItemTypeEnum.Item_Buy, 1);
            Logment.self.setConsumeLog(log);
            exitPanel();
        }
        else
        {
            PanelRMBTips.OpenPanel(13, LogmentItemEnum.Item_Heart, () =>
            {
                PaymentData.self.BuyPaymentItem(13);
            }, () =>
            {
            });
        }
    }
}
