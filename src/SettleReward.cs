/*
 * Shows the chapter reward slots on the result screen in a fixed order: coins, debris, diamonds,
 * flowers. GetRewardData, or GetRewardDataOnEndLess in endless mode, fills gameItems. showDetials
 * must be called afterwards to reveal each slot with a positive amount in turn, using a
 * scale-bounce animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettleReward : MonoBehaviour {
	public Transform[] rewardItems;

	public Image[] rewardImgs;
	public Text[] rewardNums;
	/// <summary>
	/// Built in Awake with one entry per reward slot; NonSerialized keeps Unity from saving or
	/// showing it.
	/// </summary>
	[System.NonSerialized]
	public GameItem[] gameItems;

	public Transform[] particles;
	public GameObject flowerEffect;

	void Awake(){
		gameItems=new GameItem[rewardItems.Length];
		for (int i = 0; i < gameItems.Length; i++) {
			gameItems [i] = new GameItem ();
		}
	}

	public void GetRewardData(){
		for (int i = 0; i < rewardItems.Length; i++) {
			if (i == 0) {
				gameItems [0].itemNum = ChapterMgr.self.getChapterRewardCoins (Data.self.selectChapterI);
				int temp = 0;
				if (Data.self.saveVip1) {
					temp += 5;
				}
				if (Data.self.saveVip2) {
					temp += 10;
				}
				if (Data.self.saveVip3) {
					temp += 15;
				}
				if (Data.self.beUseCardAddCoin) {
					temp += 50;
				}

				// Bonus percentages add up (VIP 5, 10, 15, card 50). With VIP1 and the card, a
				// 200-coin reward becomes 200 + 200*55/100 = 310, and integer division drops any
				// fraction.
				if (temp != 0) {
					gameItems [0].itemNum += gameItems [0].itemNum * temp / 100;
				}
				gameItems [0].itemType = Constant.T_IitemType.Coins;
			} else if (i == 1) {
				// Replaces the whole slot object with the chapter's debris item, so its type
				// decides the icon.
				gameItems [1] = ChapterMgr.self.getChapterRewardDebris (Data.self.selectChapterI);
				rewardImgs [i].sprite = Constant.getItemImg (gameItems [1].itemType);
			} else if (i == 2) {
				gameItems [2].itemNum = ChapterMgr.self.getChapterRewardDiamond (Data.self.selectChapterI);
				gameItems [2].itemType = Constant.T_IitemType.Diamonds;
			} else if (i == 3) {
				gameItems [3].itemNum = PanelFlowerExchange.GetFlowerForEndLevel (Data.self.selectChapterI,false);
				gameItems [3].itemType = Constant.T_IitemType.小红花;
			}
			// Only positive amounts are shown and added to save data; a zero amount leaves the
			// label's previous text.
			if (gameItems [i].itemNum > 0) {
				rewardNums [i].text = "x" + gameItems [i].itemNum;
				Data.self.upateGameSaveData (gameItems [i].itemType, gameItems [i].itemNum);
			}
		}
	}

	public void GetRewardDataOnEndLess(){
		for (int i = 0; i < rewardItems.Length; i++) {
			// Endless mode copies amounts by slot index, leaves itemType unchanged and writes
			// nothing to save data here.
			gameItems [i].itemNum = Data.self.endLessRewardItemData [i];
			if (Data.self.endLessRewardItemData [i] > 0) {
				rewardNums [i].text = "x" + Data.self.endLessRewardItemData [i];
			}
		}
	}

	/// <summary>
	/// Returns the total stagger, 0.15 s per shown slot, so the caller can wait until the last
	/// animation has started.
	/// </summary>
	public float showDetials(){
		hideTransform ();
		float delayTime = 0;
		for (int i = 0; i < rewardItems.Length; i++) {
			if(gameItems[i].itemNum>0){
				rewardItems[i].gameObject.SetActive(true);
				rewardItems[i].localScale = new Vector3(0.01f,0.01f,0.01f);
				StartCoroutine(ShowInitAni(delayTime, i));			
				delayTime += 0.15f;
			}
		}
		return delayTime;
	}

	IEnumerator ShowInitAni(float delaytime,int index){
		yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
		particles[index].gameObject.SetActive(true);
		// Chains scales of 0.01, 1.2, 0.9 and 1; SetUpdate(true) lets the tweens run while the
		// time scale is zero, and the flower effect turns on when the flower slot finishes.
		rewardItems[index].DOScale(1.2f, 0.2f).OnComplete(
			()=>{ 
				rewardItems[index].DOScale(0.9f, 0.1f).OnComplete(
					()=>{
						rewardItems[index].DOScale(1f, 0.05f).OnComplete(()=>{
							if(gameItems[index].itemType==Constant.T_IitemType.小红花||index==3){
								if(flowerEffect){flowerEffect.SetActive(true);}

							}
						}).SetUpdate(true);
					}
				).SetUpdate(true);
			}
		).SetUpdate(true);
	}

	private void hideTransform(){
		for (int i = 0; i < rewardItems.Length; i++) {
			rewardItems[i].gameObject.SetActive(false);
			particles[i].gameObject.SetActive(false);
		}
		if(flowerEffect){
			flowerEffect.SetActive(false);
		}
	}
}
