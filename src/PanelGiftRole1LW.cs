/*
 * Runs a gift panel that, once the payment for sdkID succeeds, unlocks tank slots 2 and 3 at level
 * 1 and marks the gift as bought in save data. Both buttons feed one click handler, which plays
 * the back sound and then routes to back or buy. While enabled, the panel pushes a close action
 * onto UiMgr.PanelAction and pops the last entry when disabled, so enables and disables must stay
 * paired in stack order. CheckBuy also sets the bought flag when both slots are already owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftRole1LW : MonoBehaviour
{
    public int sdkID;
    public SpriteNumber costNum;

    public Button btnBack;
    public Button btnBuy;

    private void Awake()
    {
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
    }

    void Start()
    {
        // The (int) cast drops any fractional part of the price before it is drawn as sprite
        // digits.
        costNum.setNumber((int)PaymentData.self.DicData[sdkID].Price);
    }

    void Update()
    {
    }

    private void OnEnable()
    {
        // OnDisable removes the last list entry rather than this lambda, so it relies on this
        // entry still being on top.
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
        // Reward, charge log and closing all happen only if SetBuy invokes this callback.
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
        // Skips the reward when the flag is set or both slots are already owned.
        if (CheckBuy())
        {
            return;
        }
        Data.self.saveBuyGiftXLW_12 = true;

        // Only slots still at level 0 are unlocked; slots with levels keep them.
        if (Data.self._savePlayers[2].level == 0)
        {
            Data.self.UpRoleLv(RoleType.T_Tank, 2, 1);
        }

        if (Data.self._savePlayers[3].level == 0)
        {
            Data.self.UpRoleLv(RoleType.T_Tank, 3, 1);
        }

        Data.self.SetSaveData();
    }

    public bool CheckBuy()
    {
        if (Data.self.saveBuyGiftXLW_12)
        {
            return true;
        }

        // Result stays true only if both slots are above 0; slot 2 at level 3 with slot 3 at 0
        // gives false.
        bool result = true;
        if (Data.self._savePlayers[2].level <= 0)
        {
            result = false;
        }

        if (Data.self._savePlayers[3].level <= 0)
        {
            result = false;
        }

        // Persisting the flag here makes later checks return at the first test.
        if (result)
        {
            Data.self.saveBuyGiftXLW_12 = true;
            Data.self.SetSaveData();
        }

        return result;
    }
}
