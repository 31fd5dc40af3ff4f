/*
 * Runs a VIP panel with two tiers, each bought under its own sdkID. ShowDetials shows either the
 * buy button or the "already" marker for each tier from the saveVip flags. It runs on open and
 * after each purchase. As a post-win popup, the panel pauses time; on close it resumes time and
 * continues to the story dialog or the success panel, and a purchase in that mode closes the panel
 * at once. The static BuyVip grants tier rewards by index: 0 and 1 come from these buttons, and 2
 * is handled for other callers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelVip : PanelBase
{
    private const string panelName = "PanelVip";
    public static PanelVip self;

    public int sdkID_Vip1;
    public int sdkID_Vip2;

    public SpriteNumber vip1AllCostNum;
    public SpriteNumber vip2AllCostNum;

    public Button btnBack;
    public Button btnHVip1;
    public Transform hVip1Already;
    public Button btnHVip2;
    public Transform hVip2Already;

    private bool beGameSuccessPop = false;

    public static void OpenPanel(bool gamesuccesspop)
    {
        if (self == null)
        {
            Transform UIPanel = UiMgr.self.GetPanel(panelName);
            self = UIPanel.GetComponent<PanelVip>();
        }

        self.openPanel(gamesuccesspop);
    }

    public void Awake()
    {
        AddEventListener(btnBack.gameObject, btnHVip1.gameObject, btnHVip2.gameObject);
        SetControlPhoneBack();
    }

    void Start()
    {
        // The (int) casts drop any fractional part of the prices.
        vip1AllCostNum.setNumber((int)PaymentData.self.DicData[sdkID_Vip1].Price);
        vip2AllCostNum.setNumber((int)PaymentData.self.DicData[sdkID_Vip2].Price);
    }

    private void OnDestroy()
    {
        self = null;
    }

    public void openPanel(bool gamesuccesspop)
    {
        gameObject.SetActive(true);
        beGameSuccessPop = gamesuccesspop;
        // Button states are refreshed on each open, since the flags may have changed elsewhere.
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
            {
                return;
            }

            PanelGameSuccess.OpenPanel();
        }
    }

    void ShowDetials()
    {
        btnHVip1.gameObject.SetActive(!Data.self.saveVip1);
        btnHVip2.gameObject.SetActive(!Data.self.saveVip2);
        hVip1Already.gameObject.SetActive(Data.self.saveVip1);
        hVip2Already.gameObject.SetActive(Data.self.saveVip2);
    }

    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        else if (go == btnHVip1.gameObject)
        {
            BtnVIP1();
        }
        else if (go == btnHVip2.gameObject)
        {
            BtnVIP2();
        }
    }

    public override void BtnBack()
    {
        exitPanel();
    }

    public void BtnVIP1()
    {
        // Owned tiers cannot be bought again; the button is also hidden in that case.
        if (Data.self.saveVip1)
        {
            return;
        }

        Payment.self.SetBuy(sdkID_Vip1, () =>
        {
            BuyVip(0);
            // Refreshing right away swaps the buy button for the "already" marker.
            ShowDetials();

            ChargeLog log = new ChargeLog(sdkID_Vip1, 1);
            Logment.self.setCharge(log);

            // In normal mode the panel stays open and shows the updated state.
            if (beGameSuccessPop)
            {
                exitPanel();
            }
        });
    }

    public void BtnVIP2()
    {
        if (Data.self.saveVip2)
        {
            return;
        }

        Payment.self.SetBuy(sdkID_Vip2, () =>
        {
            BuyVip(1);
            ShowDetials();

            ChargeLog log = new ChargeLog(sdkID_Vip2, 1);
            Logment.self.setCharge(log);

            if (beGameSuccessPop)
            {
                exitPanel();
            }
        });
    }

    public static void BuyVip(int index)
    {
        // Index 0 unlocks plane slot 1 and adds 20 diamonds. Index 1 unlocks tank slot 4 and adds
        // 100. Index 2 unlocks tank slot 5 and adds 300. Any other index grants nothing but still
        // refreshes the shop.
        if (index == 0)
        {
            if (Data.self._saveFollowC[1].level == 0)
            {
                Data.self.UpRoleLv(RoleType.T_Plane, 1, 1);
            }

            Data.self.saveDiamond += 20;
            Data.self.saveVip1 = true;
            Data.self.SetSaveData();
        }
        else if (index == 1)
        {
            if (Data.self._savePlayers[4].level == 0)
            {
                Data.self.UpRoleLv(RoleType.T_Tank, 4, 1);
            }

            Data.self.saveDiamond += 100;
            Data.self.saveVip2 = true;
            Data.self.SetSaveData();

            // Set after SetSaveData, unlike the other tier changes, which come before the save.
            Data.self.beChangeRole1 = true;
        }
        else if (index == 2)
        {
            if (Data.self._savePlayers[5].level == 0)
            {
                Data.self.UpRoleLv(RoleType.T_Tank, 5, 1);
            }

            Data.self.saveDiamond += 300;
            Data.self.saveVip3 = true;
            Data.self.SetSaveData();
        }

        // Runs for every index, refreshing the shop gift list if the shop is open.
        if (PanelGameShop.bePanelActive())
        {
            PanelGameShop.self.ShowGiftScrollView();
        }
    }
}
