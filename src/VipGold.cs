/*
 * Fills the VIP price labels each time the object is enabled, unless PaymentData.self is not yet
 * set. The price comes from PaymentData entry 2 by default, entry 1 when beVIP1 is set, and entry
 * 20 when beVIP3 is set; beVIP1 wins if both are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipGold : MonoBehaviour {

    public SpriteNumber costNum_YG;
    public Text uiPriceTX_YG;

    public SpriteNumber costNum_KS;
    public Text uiPriceTX_KS;

    public Text uiBuyTX;

    public bool beVIP1;
    public bool beVIP3;

    void OnEnable()
    {
        if (PaymentData.self == null)
            return;

        // The cast drops any fraction; for example, a price of 6.5 shows as 6.
        int price = (int)PaymentData.self.DicData[2].Price;
        string text_price = "钻石VIP";
        if (beVIP1)
        {
            price = (int)PaymentData.self.DicData[1].Price;
            text_price = "黄金VIP";
        }
        else if (beVIP3)
        {
            price = (int)PaymentData.self.DicData[20].Price;
            text_price = "至尊VIP";
        }
        // Each output is optional, and any that is unassigned is skipped.
        if (costNum_YG)
        {
            costNum_YG.setNumber(price);
        }
        if (costNum_KS)
        {
            costNum_KS.setNumber(price);
        }

        if (uiPriceTX_YG)
        {
            uiPriceTX_YG.text = text_price + "，仅需" + price.ToString() + "元";
        }
        if (uiPriceTX_KS)
        {
            uiPriceTX_KS.text = text_price + "，仅需" + price.ToString() + "元";
        }
        if (uiBuyTX)
        {
            uiBuyTX.text = "点击即为确认花费" + price.ToString() + "元购买" + text_price;
        }
    }
}
