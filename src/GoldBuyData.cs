/*
 * Serializable row of gold purchase settings: amount bought and received, currency type, cost, and
 * a payment id whose attribute links it to the RMB cost type.
 */
using UnityEngine;
using UnityEngine.UI;
using KV;

[System.Serializable]
public class GoldBuyData {
	public int buyNum;
	public int getNum;
	public Constant.T_IitemType costType;
	[VisibilityWithEnum("costType",true,(int)Constant.T_IitemType.RMB)]
	public int sdkId;
	public int costNum;

}
