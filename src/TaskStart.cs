/*
 * Shows the chapter target banner. It activates, plays the sound, hides all five target groups,
 * then enables only the one matching chapterType and fills in its sprite or number. It then writes
 * the text lines from taskWords. When the animation ends it hides itself and enables the card tip
 * on GamePanel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TaskStart : MonoBehaviour {
	public TaskShow taskShow;
	public Animator myAnimator;
	public Text[] taskWordTX;

	public Transform task_ResuceBoss;
	public Transform task_ResuceAnimalWave;
	public Transform task_ResuceAnimals;
	public Transform task_LimitTime;
	public Transform task_ReachEnd;

	public Image resuceBossImg;
	public SpriteNumber resuceAnimalWaveNum;
	public SpriteNumber resuceAnimalsNum;
	public SpriteNumber limitTimeNum;
	[Serializable]
	public class TaskWord{
		public ChapterTargetType chapterType;
		public string[] taskwords;
	}
	public TaskWord[] taskWords;


	// Update is called once per frame
	void Update () {
		if (myAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
			
			gameObject.SetActive (false);
			GamePanel.self.SetShowCardTip (true);
		}
	}

	public void ShowTaskStart(ChapterMgr.ChapterContrl chapterContrl){
		gameObject.SetActive(true);
		//播放target动画音效
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_TargetApp);
		HideTransform ();
		switch(chapterContrl.chapterType){
		case ChapterTargetType.Resuce_Boss:
			task_ResuceBoss.gameObject.SetActive(true);
			// The boss sprite is indexed by the bossEnum's integer value.
			resuceBossImg.sprite = taskShow.resuceBossImg[(int)chapterContrl.bossEnum];
			break;
		case ChapterTargetType.Resuce_Animal_Mode:
			task_ResuceAnimalWave.gameObject.SetActive(true);
			resuceAnimalWaveNum.setNumber(chapterContrl.resuceAnimalModeNums);
			break;
		case ChapterTargetType.Resuce_Animal:
			task_ResuceAnimals.gameObject.SetActive(true);
			resuceAnimalsNum.setNumber(chapterContrl.resuceAnimalNum);
			break;
		case ChapterTargetType.Limit_Time:
			task_LimitTime.gameObject.SetActive(true);
			// The time is truncated, e.g. 90.7 shows 90.
			limitTimeNum.setNumber((int)chapterContrl.limitTime);
			break;
		case ChapterTargetType.Reach_End:
			task_ReachEnd.gameObject.SetActive(true);
			break;
		}
		ShowTaskWord (chapterContrl);
	}

	private void HideTransform(){
		task_ResuceBoss.gameObject.SetActive (false);
		task_ResuceAnimalWave.gameObject.SetActive (false);
		task_ResuceAnimals.gameObject.SetActive (false);
		task_LimitTime.gameObject.SetActive (false);
		task_ReachEnd.gameObject.SetActive (false);
	}

	private void ShowTaskWord(ChapterMgr.ChapterContrl chapterContrl){
		for (int i = 0; i < taskWords.Length; i++) {
			if(chapterContrl.chapterType == taskWords[i].chapterType){
				for(int j=0;j<taskWordTX.Length;j++){
					// Resuce_Boss always uses two lines per boss, so bossEnum value 2 reads
					// taskwords[4] and [5]. Other types show one line per entry and hide the spare
					// Text slots. A later entry with the same type overwrites an earlier one, and
					// with no matching entry the slots stay unchanged.
					if(j < (chapterContrl.chapterType == ChapterTargetType.Resuce_Boss ? 2 : taskWords[i].taskwords.Length)){
						if(chapterContrl.chapterType ==ChapterTargetType.Resuce_Boss){
							taskWordTX[j].text = taskWords[i].taskwords[(int)chapterContrl.bossEnum*2+j];
						}else{
						taskWordTX[j].text = taskWords[i].taskwords[j];}
						taskWordTX[j].gameObject.SetActive(true);
					}else{
						taskWordTX[j].gameObject.SetActive(false);
					}
				}
			}
		}

	}
}
