using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SettleTarget : MonoBehaviour {
	public Transform[] targetList;
	public Text[] targetTexts;
	public Transform[] targetGet;
	Color noColor;
	Color getColor;
	ChapterMgr.ChapterContrl chapterContrl;
	void Awake(){
		// Both colours are taken from the first two labels as set up in the scene, before any code
		// recolours them; the three-argument Color constructor sets alpha to 1.
		noColor=new Color(targetTexts[0].color.r,targetTexts[0].color.g,targetTexts[0].color.b);
		getColor=new Color(targetTexts[1].color.r,targetTexts[1].color.g,targetTexts[1].color.b);
	}
	void OnEnable(){
		chapterContrl=ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
	}

	public void showSettleTarget(bool success,bool endLess){
		hideTransform ();
		if (endLess) {
			ShowEndLess ();
		} else {
			ShowNomalLevel (success);
		}
		StartCoroutine(showAni());
	}

	void ShowEndLess(){
		int showNum;
		// A negative distance is shown as 0.
		if (EndLessModeMgr.Instance.moveDistance >= 0) {
			showNum = (int)EndLessModeMgr.Instance.moveDistance;
		} else {
			showNum = 0;
		}
		targetTexts [0].text = "1.前进" + showNum + "米";
		targetTexts [1].text = "2.通过第" + EndLessModeMgr.Instance.waveNum + "站";
		targetTexts [2].text = "3.拯救" + Data.self.endLessAttackEnemy + "个小坏蛋";
	}

	public void ShowNomalLevel(bool success){
		hideTransform ();
		targetTexts [0].text = "1.";
		targetTexts [0].color = getColor;
		switch (chapterContrl.chapterType) {
		case ChapterTargetType.Resuce_Animal_Mode:
			targetTexts [0].text += "拯救" + chapterContrl.resuceAnimalModeNums + "波小动物";
			break;
		case ChapterTargetType.Resuce_Animal:
			targetTexts [0].text += "拯救" + chapterContrl.resuceAnimalNum + "只小动物";
			break;
		case ChapterTargetType.Resuce_Boss:
			targetTexts [0].text += chapterContrl.bossEnum == ChapterBossEnum.Boss_QG ? "击败伐木大机器" : chapterContrl.bossEnum == ChapterBossEnum.Boss_Pig ? "击败狂暴大野猪" : "击败垃圾大王";
			break;
		case ChapterTargetType.Limit_Time:
			targetTexts [0].text += "坚守阵地" + chapterContrl.limitTime + "秒";
			break;
		case ChapterTargetType.Reach_End:
			targetTexts [0].text += "抵达终点";
			break;
		}
		// Star conditions 1 and 2 are limits in seconds; the time card adds 30 to each, so limits
		// of 60 and 90 become 90 and 120.
		int time1=chapterContrl.levelStarsCondition [1].conditionNum;
		int time2=chapterContrl.levelStarsCondition [2].conditionNum;
		if(Data.self.beUseCardAddTime){
			time1+=30;
			time2+=30;
		}
		targetTexts [1].text = "2.在" + time1 + "秒内过关";
		targetTexts [2].text = "3.在" + time2 + "秒内过关";
		// Goal 1 counts as met on any success; a time goal here needs the pass time strictly below
		// its limit.
		if (success) {
			targetGet [0].gameObject.SetActive (true);
			if (Data.self.passGameUseTime< time1) {
				targetGet [1].gameObject.SetActive (true);
				targetTexts [1].color = getColor;
			}
			if (Data.self.passGameUseTime < time2) {
				targetGet [2].gameObject.SetActive (true);
				targetTexts [2].color = getColor;
			}
		}
		StartCoroutine(showAni());
	}

	IEnumerator showAni(){
		targetList [0].gameObject.SetActive (true);
		yield return StartCoroutine(Data.self.GameDelayTime(0.1f));
		targetList [1].gameObject.SetActive (true);
		yield return StartCoroutine(Data.self.GameDelayTime(0.1f));
		targetList [2].gameObject.SetActive (true);
	}

	/// <summary>
	/// Returns 0 on failure, otherwise 1 plus one for each limit the pass time is at or below: with
	/// limits 90 and 120 and a time of 100, the result is 2.
	/// </summary>
	public int getSettleTarget(bool success){
		int endLessTarget = 0;
		if (success) {
			int time1 = chapterContrl.levelStarsCondition [1].conditionNum;
			int time2 = chapterContrl.levelStarsCondition [2].conditionNum;
			if (Data.self.beUseCardAddTime) {
				time1 += 30;
				time2 += 30;
			}
			endLessTarget += 1;
			if (Data.self.passGameUseTime <= time1) {
				endLessTarget += 1;
			}
			if (Data.self.passGameUseTime <= time2) {
				endLessTarget += 1;
			}
		}
		return endLessTarget;
	}

	private void hideTransform(){
		for (int i = 0; i < targetGet.Length; i++) {
			targetGet[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < targetList.Length; i++) {
			targetList[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < targetList.Length; i++) {
			targetTexts[i].color = noColor;
		}
	}
}
