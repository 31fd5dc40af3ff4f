/*
 * Diamond shop list. Each slot reads its amount and price from the payment table by the slot's
 * paymentID. Clicking a slot's button pays for it, and on success the table's diamond count is
 * added to the saved balance.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DiamondBuyData {
	/// <summary>
	/// Key into PaymentData.self.DicData for the diamond amount and price.
	/// </summary>
	public int paymentID;
}

public class DiamondScrollView : MonoBehaviour {
	public Button[] btnBuyTF;
	[System.Serializable]
	public class ShowCompentTF{
		public SpriteNumber buyNumTF;
		public Text getNumTF;
		public SpriteNumber costNumTX;
	}
	public ShowCompentTF[] showTF;
	public DiamondBuyData[] diamondBuyDatas;

	void Awake(){
		for (int i = 0; i < btnBuyTF.Length; i++) {
			EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick=new EventTriggerListener.VoidDelegate(OnButtonClick);
		}
	}

	void Start(){
		showDiamondBuyDatas ();
	}

	void Update(){
	}

	public void showDiamondBuyDatas(){
		for (int i = 0; i < showTF.Length; i++) {
			// Slots past the end of diamondBuyDatas keep their scene contents.
			if (i < diamondBuyDatas.Length) {
				showTF [i].buyNumTF.setNumber( PaymentData.self.DicData [diamondBuyDatas[i].paymentID].nums);
				int giveNums = 0;
				// giveNums is set to 0 just above, so the bonus label is always hidden.
				if (giveNums != 0) {
					showTF[i].getNumTF.text = "额外赠送" + giveNums + "钻石";
					showTF [i].getNumTF.gameObject.SetActive (true);
				} else {
					showTF [i].getNumTF.gameObject.SetActive (false);
				}
				showTF [i].costNumTX.setNumber ((int)PaymentData.self.DicData [diamondBuyDatas[i].paymentID].Price);
			}
		}
	}

	void OnButtonClick(GameObject go){
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		for (int i = 0; i < btnBuyTF.Length; i++) {
			if (go == btnBuyTF [i].gameObject) {
				BtnBuy (i);
				break;
			}
		}
	}

	public void BtnBuy(int index){
		// Both paths add the diamonds, save and log one charge only when their success callback
		// runs.
		int tempI = index;
		// With beGetBWC set, the purchase goes through the gift panel, with a tank role type and
		// index 0, instead of a direct payment.
		if (AldeniaManager.self.beGetBWC) {
			PanelGiftNoNormal.OpenPanel (diamondBuyDatas [index].paymentID, RoleType.T_Tank, 0,new System.Action(()=>{
				Data.self.saveDiamond=Data.self.saveDiamond+PaymentData.self.DicData [diamondBuyDatas[tempI].paymentID].nums;
				Data.self.SetSaveData ();
				ChargeLog chargeLog=new ChargeLog(diamondBuyDatas [index].paymentID,1);
				Logment.self.setCharge(chargeLog);
			}));
		} else {
			Payment.self.SetBuy (diamondBuyDatas[index].paymentID,()=>{
				Data.self.saveDiamond=Data.self.saveDiamond+PaymentData.self.DicData [diamondBuyDatas[tempI].paymentID].nums;
				Data.self.SetSaveData ();
				ChargeLog chargeLog=new ChargeLog(diamondBuyDatas [index].paymentID,1);
				Logment.self.setCharge(chargeLog);
			});
		}
	}

}
