/*
 * Shop panel that sells card items for in-game currency. Awake routes every buy button to
 * OnButtonClick, which finds the pressed button's index and calls BtnBuy. That one index selects
 * the entry in shopCardItemList and the labels in shopCardNums and shopCardBuyCost, so those
 * arrays must line up. When the player has too little currency, a payment prompt opens; otherwise
 * BuyItem deducts the cost, logs it, grants the cards and refreshes the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardScrollView : MonoBehaviour {
	public Text[] shopCardNums;
	public Button[] shopCardBuy;
	public Text[] shopCardBuyCost;
	public ShopCardItem[] shopCardItemList;

	[System.Serializable]
	public class ShopCardItem{
		public LogmentItemEnum cardItem;
		public int getNum;
		public int costNum;
		public Constant.T_IitemType costType;
	}

	void Awake(){
		for (int i = 0; i < shopCardBuy.Length; i++) {
			EventTriggerListener.Get(shopCardBuy[i].gameObject).onClick=new EventTriggerListener.VoidDelegate(OnButtonClick);
		}
	}

	void OnEnable(){
		ShowDetials ();
	}

	/// <summary>
	/// Loops over shopCardItemList, so shopCardNums and shopCardBuyCost need at least as many
	/// entries; each row shows the owned count and the price.
	/// </summary>
	public void ShowDetials(){
		for (int i = 0; i < shopCardItemList.Length; i++) {
			shopCardNums [i].text="拥有" + ItemManager.GetInstance.GetItem (shopCardItemList [i].cardItem).Count+"个";
			shopCardBuyCost [i].text =""+ shopCardItemList [i].costNum;
		}
	}

	void OnButtonClick(GameObject go){
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		for (int i = 0; i < shopCardBuy.Length; i++) {
			if (go == shopCardBuy [i].gameObject) {
				BtnBuy (i);
				break;
			}
		}
	}

	public void BtnBuy(int index){
		if (Data.self.costMenoyEnough (shopCardItemList[index].costType, shopCardItemList [index].costNum)) {
			BuyItem (index);
		} else {
			int sdkId = AldeniaManager.self.ShowBigGold ? 18 : 11;
			PanelRMBTips.OpenPanel (sdkId,shopCardItemList[index].cardItem,()=>{
				PaymentData.self.BuyPaymentItem (sdkId);
			},()=>{
			});
		}
	}

	void BuyItem(int index){
		// The cost is passed negated, so a costNum of 20 lowers that currency's balance by 20.
		Data.self.upateGameSaveData (shopCardItemList[index].costType, -shopCardItemList [index].costNum);
		ConsumeLog consumeLog=new ConsumeLog(shopCardItemList[index].cardItem,CostTypeEnum.Cost_Coins,shopCardItemList[index].costNum,ItemTypeEnum.Item_Buy,1);
		Logment.self.setConsumeLog(consumeLog);
		ItemManager.GetInstance.AddItem (shopCardItemList [index].cardItem, shopCardItemList[index].getNum);
		ShowDetials ();
	}

}
