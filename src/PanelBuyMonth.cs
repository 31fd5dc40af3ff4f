/*
 * Shows the monthly card panel: a buy view until the card is bought, then a daily claim view. The
 * card state lives in static fields saved to PlayerPrefs by SetSaveData and reloaded by
 * SetReadData. SetReadData also works out today's day number within the 30-day term from the
 * stored start date and the date string in AldeniaManager.self.dataTime, and it expires the card
 * past that term. BtnBuy starts a payment whose success callback runs BuyBack, and BtnGet pays out
 * the daily reward once per day number.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买月卡
/// </summary>
public class PanelBuyMonth : PanelBase {
#region 变量
	const string panelName="PanelMonthGift";
	public static PanelBuyMonth self;


	public Transform buyMonthTF;
	public Transform rewardMonthTF;
	public Button btnBack1;
	public Button btnBack2;
	public Button btnBuy_YG;
	public Button btnBuy_KS;
	public Button btnGet;
	public Transform btnHasGet;
	public Text tipWord;
	public Transform fristRewardTF;

	bool beInLoginClose;

	/// <summary>
	/// 月卡盟享礼标志
	/// </summary>
	public static bool BeShowBuyMonthGift;
	public static bool beBuyMonthGift;
	/// <summary>
	/// Day number last claimed. It is compared with CurGetMonthDays, the 1-based day of the term,
	/// to tell whether today is still unclaimed.
	/// </summary>
	private static int CurGetMonthGiftNum;
	private static int CurGetMonthDays=1;
	private static int InitBuyMonthDay;
	private static int InitBuyMonthYear;
	private static bool beHasGetFristReward;

	public static bool hasGetMonthGift;
	

	public static bool beShowGiftCloseLogin;

#endregion
	public static void OpenPanel(bool beInLoginClose){
		if (self == null) {
			Transform panelTF=UiMgr.self.GetPanel(panelName);
			self=panelTF.GetComponent<PanelBuyMonth>();
		}
		self.openPanel (beInLoginClose);
	}

	void Awake(){
		AddEventListener (btnBack1.gameObject, btnBack2.gameObject, btnBuy_KS.gameObject, btnBuy_YG.gameObject, btnGet.gameObject);

		SetControlPhoneBack ();
	}

	void OnDestroy () {
		self=null;
	}

	public void openPanel (bool beInLoginClose) {
		this.beInLoginClose=beInLoginClose;

		gameObject.SetActive(true);
		ShowDetials ();
	}

	void ShowDetials(){
		if (!beBuyMonthGift) {
			buyMonthTF.gameObject.SetActive (true);
			rewardMonthTF.gameObject.SetActive (false);
		} else {
			buyMonthTF.gameObject.SetActive (false);
			rewardMonthTF.gameObject.SetActive (true);
			tipWord.gameObject.SetActive(true);
			// The days-left count includes today only while today is unclaimed. On day 5 the tip
			// gives 25 if day 5 is claimed and 26 if not.
			if(CurGetMonthGiftNum<30&&CurGetMonthDays<30){
				if(hasGetMonthGift){
					if(CurGetMonthGiftNum==CurGetMonthDays){
						tipWord.text="还可领取"+(30-CurGetMonthDays)+"天";
					}else{
						tipWord.text="还可领取"+(30-(CurGetMonthDays-1))+"天";
					}
				}else{
					tipWord.text="还可领取"+(30-(CurGetMonthDays-1))+"天";
				}
			}else{
				tipWord.gameObject.SetActive(false);
			}
			btnGet.gameObject.SetActive(!hasGetMonthGift);
			btnHasGet.gameObject.SetActive(hasGetMonthGift);
			// The first-purchase reward marker stays up until the first claim, and also on the day
			// of that claim.
			if(CurGetMonthGiftNum==0||(CurGetMonthGiftNum==1&&hasGetMonthGift)){
				fristRewardTF.gameObject.SetActive(true);
			}else{
				fristRewardTF.gameObject.SetActive(false);
			}
		}
	}

	protected override void OnButtonClick (GameObject obj)
	{
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (obj == btnBack1.gameObject || obj == btnBack2.gameObject) {
			BtnBack();
		} else if (obj == btnBuy_YG.gameObject || obj == btnBuy_KS.gameObject) {
			BtnBuy();
		} else if (obj == btnGet.gameObject) {
			BtnGet();
		}
	}

	public override void BtnBack(){
		gameObject.SetActive (false);

		if(beInLoginClose){
			ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_LoginClose);
		}
	}
	
	private void BtnGet(){
		if(!hasGetMonthGift){
			Data.self.upateGameSaveData (Constant.T_IitemType.Diamonds, 5);

			Data.self.upateGameSaveData (Constant.T_IitemType.Coins, 1000);
			if(!beHasGetFristReward){
				beHasGetFristReward=true;
				Data.self.upateGameSaveData (Constant.T_IitemType.Coins, 5000);
			}


			// Recording the current day number here is what lets SetReadData reopen the claim on a
			// later day.
			CurGetMonthGiftNum=CurGetMonthDays;
			
				beHasGetFristReward=true;
				hasGetMonthGift=true;
				Data.self.SetSaveData ();
				ShowDetials ();
		}
	}
	
	private void BtnBuy(){

		Payment.self.SetBuy(100,()=>{BuyBack();ShowDetials();ChargeLog charge=new ChargeLog(100,1);Logment.self.setCharge(charge);},()=>{});
	}

	void BuyBack(){
		beBuyMonthGift=true;
		hasGetMonthGift=false;
		CurGetMonthGiftNum=0;
		// When dataTime is "0" the device clock supplies the start day and year; otherwise
		// dataTime is parsed.
		if(AldeniaManager.self.dataTime.Equals("0")){
			InitBuyMonthDay=System.DateTime.Now.DayOfYear;
			InitBuyMonthYear=System.DateTime.Now.Year;
		}else{
			System.DateTime temp=System.DateTime.Parse(AldeniaManager.self.dataTime);
			InitBuyMonthDay=(temp).DayOfYear;
			InitBuyMonthYear=temp.Year;
		}
		CurGetMonthDays=1;
		SetSaveData();
	}

	public static void SetReadData(){
		beBuyMonthGift=(PlayerPrefs.GetInt("beBuyMonthGift",0)==1)?true:false;
		CurGetMonthGiftNum=PlayerPrefs.GetInt("CurGetMonthGiftNum",0);
		InitBuyMonthDay=PlayerPrefs.GetInt("InitBuyMonthDay",0);
		InitBuyMonthYear=PlayerPrefs.GetInt("InitBuyMonthYear",0);
		beHasGetFristReward=(PlayerPrefs.GetInt("beHasGetFristReward",0)==1)?true:false;
		CurGetMonthDays=PlayerPrefs.GetInt("CurGetMonthDays",1);
		// Claimed by default, so the claim button stays hidden unless a branch below finds an open
		// day. When dataTime is "0" the method stops early with that default.
		hasGetMonthGift=true;

		if (beBuyMonthGift) {
			if(CurGetMonthGiftNum==0){
				hasGetMonthGift=false;
			}else{
				if(AldeniaManager.self.dataTime.Equals("0")){
					return;
				}
				System.DateTime temp=System.DateTime.Parse(AldeniaManager.self.dataTime);
				int nowDay=(temp).DayOfYear;
				int nowYear=temp.Year;
				CurGetMonthDays=31;
				if(InitBuyMonthYear==temp.Year){
					//同年
					if(InitBuyMonthDay<=nowDay){
						// Same year: bought on day 100 and now on day 104 gives day 5. A current
						// day before the start day gives 31, which expires the card.
						CurGetMonthDays=nowDay-InitBuyMonthDay+1;
					}else{
						CurGetMonthDays=31;
					}
				}else{
					int initYearDay=System.DateTime.IsLeapYear(InitBuyMonthYear)?366:365;
					// Across a year end: bought on day 360 of a 365-day year and now on day 3
					// gives 2 + 6 + 1 = day 9.
					CurGetMonthDays=(nowDay-1)+(initYearDay-InitBuyMonthDay+1)+1;
				}
				PlayerPrefs.SetInt("CurGetMonthDays",CurGetMonthDays);

				// Past day 30, or two or more calendar years apart, the card lapses and is saved
				// as unbought.
				if(CurGetMonthDays>30||nowYear-InitBuyMonthYear>=2){
					beBuyMonthGift=false;
					CurGetMonthGiftNum=0;
					CurGetMonthDays=0;
					beHasGetFristReward=false;
					SetSaveData();
				}else if(CurGetMonthGiftNum<CurGetMonthDays){
					hasGetMonthGift=false;
				}

			}
		}
	}

	public static void SetSaveData(){
		PlayerPrefs.SetInt("beBuyMonthGift",beBuyMonthGift?1:0);
		PlayerPrefs.SetInt("CurGetMonthGiftNum",CurGetMonthGiftNum);
		PlayerPrefs.SetInt("InitBuyMonthDay",InitBuyMonthDay);
		PlayerPrefs.SetInt("InitBuyMonthYear",InitBuyMonthYear);
		PlayerPrefs.SetInt("beHasGetFristReward",beHasGetFristReward?1:0);
		PlayerPrefs.SetInt("CurGetMonthDays",0);
	}
}
