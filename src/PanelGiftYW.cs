/*
 * Runs a gift panel that is not a PanelBase: its buttons are wired through EventTriggerListener,
 * and a close action is pushed onto UiMgr.PanelAction while enabled. A successful payment for
 * sdkID runs BuyBack, logs a charge and closes the panel. BuyBack grants 20 diamonds, 10000 coins
 * and 10 debris, only once, guarded by saveBuyGiftXYW_2.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftYW : MonoBehaviour
{
    public int sdkID;
    public Button btnBack;
    public Button btnBuy;

    private void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
    }

    void Update()
    {
    }

    private void OnEnable()
    {
        // OnDisable removes the last entry, assuming this one is still on top.
        UiMgr.self.PanelAction.Add(() => { BtnBack(); });
    }

    private void OnDisable()
    {
        // Guard against removing from an empty list.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

    void OnButtonClick(GameObject go)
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

    public void BtnBack()
    {
        exitPanel();
    }

    public void BtnBuy()
    {
        Payment.self.SetBuy(sdkID, () =>
        {
            BuyBack();

            ChargeLog log = new ChargeLog(sdkID, 1);
            Logment.self.setCharge(log);

            exitPanel();
        });
    }

    public void BuyBack()
    {
        // On a repeat purchase the callback still logs and closes the panel, but no items are
        // granted.
        if (Data.self.saveBuyGiftXYW_2)
        {
            return;
        }

        Data.self.saveBuyGiftXYW_2 = true;
        // Diamonds and coins are added straight to the save fields, while the debris goes through
        // upateGameSaveData.
        Data.self.saveDiamond += 20;
        Data.self.saveCoin += 10000;

        Data.self.upateGameSaveData(Constant.T_IitemType.Debris_Role1_4_ZDC, 10);

        Data.self.SetSaveData();
    }
}
