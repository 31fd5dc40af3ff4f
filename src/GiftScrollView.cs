/*
 * Gift-pack shop list keyed by payment ids. ShowDetials walks sdkIds in order and decides for each
 * id whether it can still be bought. Buyable packs fill slots from the front and bought ones from
 * the back, and curSdkId records each slot's id with a flag: 0 for buyable, 1 for bought. A click
 * maps the button to its slot index, and BtnBuy reads that slot's record. It then either opens a
 * dedicated gift panel or starts a payment whose success callback grants the item and rebuilds the
 * list.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftScrollView : MonoBehaviour {
	public Texture[] itemImgSprs;
	public GameObject[] showItemObj;
	public RawImage[] itemImgs;
	/// <summary>
	/// Payment ids in display order; itemImgSprs is indexed by the same position, and curSdkId has
	/// 9 rows, so these must match this array's length.
	/// </summary>
	private int[] sdkIds=new int[]{3,4,1,2,20,5,15,21,24};
	/// <summary>
	/// Per slot, a pair of payment id and flag, where flag 1 means already bought and BtnBuy
	/// ignores the click.
	/// </summary>
	private int[][] curSdkId=new int[9][];
	public Button[] btnBuyTF;
	public Transform[] alreadyBuyTF;
	public SpriteNumber[] priceNum;
	public Transform specialpriceTF;
	public Transform specialPrice001TF;
	Vector3 initPos;
	void Awake(){
		for (int i = 0; i < btnBuyTF.Length; i++) {
			EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick=new EventTriggerListener.VoidDelegate(OnButtonClick);
		}
		// Saves the price marker's starting local position so it can be restored each time the
		// marker is reparented under a buy button.
		initPos=new Vector3(specialpriceTF.localPosition.x,specialpriceTF.localPosition.y,specialpriceTF.localPosition.z);
	}

	void OnEnable(){
		ShowDetials ();
	}

	public void ShowDetials(){
		int index = 0;
		// Every slot starts visible; only the id 21 branch can hide one again.
		for (int i = 0; i < showItemObj.Length; i++) {
			showItemObj [i].SetActive (true);
		}
		// j fills from the last slot backwards while index fills from the front: with 9 ids and 3
		// of them bought, slots 0 to 5 take the buyable packs and slots 8, 7, 6 the bought ones.
		int j = sdkIds.Length-1;
		for (int i = 0; i < sdkIds.Length; i++) {
			int _sdkid=sdkIds[i];
			bool curShowbtn = false;
			// Each case shows the buy button only while its purchase flag or CheckBuy is false; id
			// 15 is always buyable, and an id with no case keeps curShowbtn false.
			switch (_sdkid) {
			case 3:
				if (!PanelGiftRole1CJ.CheckBuy ()) {
					curShowbtn = true;
				} else {
					curShowbtn = false;
				}
				break;
			case 4:
				if (!PanelGiftRole2WD.CheckBuy ()) {
					curShowbtn = true;
				} else {
					curShowbtn = false;
				}
				break;
			case 1:
				if (!Data.self.saveVip1) {
					curShowbtn = true;
				} else {
					curShowbtn = false;
				}
				break;
			case 2:
				if (!Data.self.saveVip2) {
					curShowbtn = true;
				} else {
					curShowbtn = false;
				}
				break;
			case 20:
				if (!Data.self.saveVip3) {
					curShowbtn = true;
				} else {
					curShowbtn = false;
				}
				break;
			case 5:
				if (!Data.self.saveBuyGiftQGLW) {
					curShowbtn = true;
				} else {
					curShowbtn = false;
				}
				break;
			case 15:
				curShowbtn = true;
				break;
			case 21:
				if (!Data.self.saveBuyGift_001) {
					curShowbtn = true;
				} else {
					curShowbtn = false;
				}
				break;
			case 24:
				if (!PanelGiftSpecialGold.CheckBuy ()) {
					curShowbtn = true;
				} else {
					curShowbtn = false;
				}
				break;
			}

			if (curShowbtn) {
				itemImgs [index].texture = itemImgSprs [i];
				int[] nums = new int[2];														
				nums [0] = _sdkid;
				nums [1] = 0;
				btnBuyTF [index].gameObject.SetActive (true);
				alreadyBuyTF [index].gameObject.SetActive (false);
				curSdkId [index] = nums;
				float price= PaymentData.self.DicData [_sdkid].Price;

				// For ids 5 and 21, a price under 1 would become 0 through the (int) cast, so a
				// dedicated marker is moved under this slot's button and reset to the saved
				// position in place of the number.
				if(_sdkid==5){
					if(price<1){
						specialpriceTF.gameObject.SetActive(true);
						specialpriceTF.SetParent(btnBuyTF [index].transform);
						specialpriceTF.localPosition=new Vector3(initPos.x,initPos.y,initPos.z);
						priceNum[index].gameObject.SetActive(false);			
					}
					else{
						specialpriceTF.gameObject.SetActive(false);
						priceNum[index].setNumber((int)price);
						priceNum[index].gameObject.SetActive(true);			
					}
				}
				else if(_sdkid==21){
					if(InitSet.self.popUpPayment){
						showItemObj [index].SetActive (true);
					}
					// Runs after the popUpPayment check, so hiding wins when both apply.
					if(!AldeniaManager.self.beShowGift001||InitSet.self.beDisappear001){
						showItemObj [index].SetActive (false);
					}
					if(price<1){
						specialPrice001TF.gameObject.SetActive(true);
						specialPrice001TF.SetParent(btnBuyTF [index].transform);
						specialPrice001TF.localPosition=new Vector3(initPos.x,initPos.y,initPos.z);
						priceNum[index].gameObject.SetActive(false);			
					}
					else{
						specialPrice001TF.gameObject.SetActive(false);
						priceNum[index].setNumber((int)price);
						priceNum[index].gameObject.SetActive(true);			
					}
				}
				else{
					priceNum[index].setNumber((int)price);
					priceNum[index].gameObject.SetActive(true);					
				}
				index++;
			} else {
				int[] nums = new int[2];								
				itemImgs [j].texture = itemImgSprs [i];
				nums [0] = _sdkid;
				nums [1] = 1;
				btnBuyTF [j].gameObject.SetActive (false);
				alreadyBuyTF [j].gameObject.SetActive (true);
				curSdkId [index] = nums;
				j--;
			}
			// Once that pack is bought, its price marker is hidden wherever it was parented.
			if(Data.self.saveBuyGiftQGLW){
				specialpriceTF.gameObject.SetActive (false);
			}
			if(Data.self.saveBuyGift_001){
				specialPrice001TF.gameObject.SetActive (false);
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
		// Flag 1 marks a bought pack, so its click does nothing.
		if (curSdkId [index] [1] == 1) {
			return;
		}
		int _sdkId = curSdkId [index] [0];
		// With either flag set, each listed id opens its own gift panel and returns; other ids
		// fall through to the direct payment below.
		if (AldeniaManager.self.beGetBWC||InitSet.self.beTestGiftInShop) {
			switch (_sdkId) {
			case 1:
				PanelVip_Gold.OpenPanel (false);
				return;
			case 2:
				PanelVip_Diamond.OpenPanel (false);
				return;
			case 3:
				PanelGiftRole1CJ.OpenPanel (false);
				return;
			case 4:
				PanelGiftRole2WD.OpenPanel (false);
				return;
			case 5:
				PanelGiftQGLW.OpenPanel ();
				return;
			case 15:
				PanelGiftYSQ.OpenPanel (true);
				return;
			case 20:
				PanelVip_ZhiZun.OpenPanel (false);
				return;
			case 21:
				PanelGiftRole2ZY_001.OpenPanel ();
				return;
			case 24:
				PanelGiftSpecialGold.OpenPanel ();
				return;
			default:
				break;
			}
		}
		// Runs on successful payment: grants the item, rebuilds the list so the pack moves to the
		// bought side, and logs one charge.
		Payment.self.SetBuy (_sdkId,()=>{
			PaymentData.self.BuyPaymentItem (_sdkId);
			ShowDetials();
			ChargeLog chargeLog=new ChargeLog(_sdkId,1);
			Logment.self.setCharge(chargeLog);
		});
	}
}
