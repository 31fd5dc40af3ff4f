/*
 * A one-time coin reward panel that the main menu opens when there is no internet. Whether it was
 * claimed is a static flag saved to PlayerPrefs as "1" or "0". Claiming and closing both hide the
 * panel and go on to PanelSevenLogin.showSevenLogin.
 */
using UnityEngine;
using DG.Tweening;

public class PanelOnlineReward : MonoBehaviour {
#region 变量
	const string panelName="PanelOnlineReward";
	public static bool hasGetOnlineReward;

	public static PanelOnlineReward self;
#endregion
	void Awake(){
		self=this;
	}

	public static void OpenPanel(){
		if (self == null) {
			Transform panelTF=UiMgr.self.GetPanel(panelName);
			self=panelTF.GetComponent<PanelOnlineReward>();
		}
		self.openPanel ();
	}

	public void openPanel(){
		gameObject.SetActive (true);
	}

	public void BtnReward(){
		
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		Payment.self.SetMobileNet ();
		Payment.self.InitOperator();

		if(hasGetOnlineReward){
			gameObject.SetActive(false);

			UiMgr.self.panelShowTips.ShowWordTips("在线奖励已领取");
			PanelSevenLogin.showSevenLogin();
		}else{
			hasGetOnlineReward=true;
			// Pays 100 coins once. The flag is saved straight away, so later presses only show the
			// tip.
			Data.self.upateGameSaveData(Constant.T_IitemType.Coins,100);

			saveOnlineRewardData();
			gameObject.SetActive(false);
			UiMgr.self.panelShowTips.ShowWordTips("领取成功");
			PanelSevenLogin.showSevenLogin();
		}
	}

	public void BtnBack(){
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		gameObject.SetActive (false);
		PanelSevenLogin.showSevenLogin ();
		Payment.self.InitOperator();
	}

	public static void saveOnlineRewardData(){
		PlayerPrefs.SetString("hasGetOnlineReward",hasGetOnlineReward?"1":"0");
		}
	public static void getOnlineRewardData(){
		// Any stored value other than "1" reads as unclaimed.
		hasGetOnlineReward=(PlayerPrefs.GetString("hasGetOnlineReward")=="1")?true:false;
	}
}
