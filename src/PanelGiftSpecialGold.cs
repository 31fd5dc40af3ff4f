/*
 * Runs a gift panel bought under the fixed payment id 24. The purchase unlocks tank slot 5 and
 * plane slot 5 when they are not owned and adds 30000 coins and 150 diamonds. It records the
 * purchase in a static flag and in PlayerPrefs. Clicks and closing are gated by canClick, which
 * openPanel sets to true. bePanelActive lets other code test whether the panel is visible.
 */
using UnityEngine;
public class PanelGiftSpecialGold : PanelBase
{
    public const string panelName = "PanelGiftSpecialGold";
    public static PanelGiftSpecialGold self;

    public static bool saveGiftSpecialGold;

    public GameObject btnBackObj;
    public GameObject btnBuyObj_YG;
    public GameObject btnBuyObj_KS;

    public static bool bePanelActive()
    {
        // False when the panel was never found or its object is inactive.
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform UIPanel = UiMgr.self.GetPanel(panelName);

            // The component is fetched only when GetPanel returned a transform.
            if (UIPanel)
            {
                self = UIPanel.GetComponent<PanelGiftSpecialGold>();
            }
        }

        self.openPanel();
    }

    private void Awake()
    {
        AddEventListener(btnBackObj, btnBuyObj_YG, btnBuyObj_KS);
        SetControlPhoneBack();
    }

    private void OnDestroy()
    {
        self = null;
    }

    private void openPanel()
    {
        gameObject.SetActive(true);

        canClick = true;
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (!canClick)
            return;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBackObj)
        {
            BtnBack();
        }
        else if (go == btnBuyObj_YG || go == btnBuyObj_KS)
        {
            BtnBuy();
        }
    }

    public override void BtnBack()
    {
        if (!canClick)
            return;

        gameObject.SetActive(false);
    }

    void BtnBuy()
    {
        Payment.self.SetBuy(24, () =>
        {
            BuyBack();

            ChargeLog log = new ChargeLog(24, 1);
            Logment.self.setCharge(log);

            // Closes the panel through BtnBack, so the canClick gate also applies here.
            BtnBack();

        }, null);
    }

    public static void BuyBack()
    {
        // Slots with level 0 or below get unlocked; owned slots are untouched.
        if (Data.self._savePlayers[5].level <= 0)
        {
            Data.self.UpRoleLv(RoleType.T_Tank, 5, 1);
        }

        if (Data.self._saveFollowC[5].level <= 0)
        {
            Data.self.UpRoleLv(RoleType.T_Plane, 5, 1);
        }

        // Unlike the role unlocks, the currency grant has no guard, so every call adds 30000 coins
        // and 150 diamonds again.
        Data.self.upateGameSaveData(Constant.T_IitemType.Coins, 30000);
        Data.self.upateGameSaveData(Constant.T_IitemType.Diamonds, 150);

        saveGiftSpecialGold = true;

        // Persists the flag as 1 under the key "saveGiftSpecialGold"; the static field itself is
        // what CheckBuy reads.
        PlayerPrefs.SetInt("saveGiftSpecialGold", saveGiftSpecialGold == false ? 0 : 1);
    }

    public static bool CheckBuy()
    {
        // Reflects only the in-memory static field; PlayerPrefs is not read here.
        return saveGiftSpecialGold;
    }
}
