/*
 * Reward popup. The first OpenPanel caches the component found through UiMgr.GetPanel. Each enable
 * starts two timers through Data.self.GameDelayTime: one hides the popup after GameDelayTime(2f),
 * the other reveals rewardGetAni after rewardGetAniDelay. SetRewardItem fills the icon and the "X"
 * + count text, skipping fields left unassigned.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelLotteryGet : MonoBehaviour
{
	const string panelName = "PanelLotteryGet";
	public static PanelLotteryGet self;

	public Image rewardItemIMG;
	public Text rewardNumTX;
	public GameObject rewardGetAni;
	public float rewardGetAniDelay;


	public static bool bePanelActive()
	{
		if (self == null || !self.gameObject.activeSelf)
		{
			return false;
		}

		return true;
	}

	public static void OpenPanel()
	{
		if (self == null)
		{
			Transform mPanelTrans = UiMgr.self.GetPanel (panelName);
			self = mPanelTrans.GetComponent<PanelLotteryGet> ();
		}

		if (self) 
		{
			self.gameObject.SetActive (true);
		}
	}

	public void SetRewardItem( Constant.T_IitemType rewardI,int rewardN)
	{

		if (rewardItemIMG)
		{
			rewardItemIMG.sprite = Constant.getItemImg(rewardI);
		}
		
		if (rewardNumTX)
		{
			rewardNumTX.text = "X" + rewardN;
		}
	}
	void OnEnable()
	{
		StartCoroutine(DelayShow ());

		// The animation object is hidden first so every opening replays it. Deactivating the popup
		// stops both coroutines, so a reveal delay at or beyond the hide delay never shows it.
		rewardGetAni.SetActive(false);
		StartCoroutine(DelayGetAni ());
	}
	
	IEnumerator DelayShow()
	{
		yield return StartCoroutine(Data.self.GameDelayTime(2f));
		
		gameObject.SetActive (false);
	}


	IEnumerator DelayGetAni()
	{
		yield return StartCoroutine(Data.self.GameDelayTime(rewardGetAniDelay));
		
		rewardGetAni.SetActive(true);
	}
}
