/*
 * Shows a wave-approach tip with either the wave number or the final-wave texture, and hides it
 * once animator layer 0 finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskTip : MonoBehaviour {
	public Transform waveNear;
	public Animator myAnimator;
	public RawImage waveImg;
	public SpriteNumber waveNums;
	public Texture[] waveType;
	private AnimatorStateInfo curAnimatorStateInfo;
	void Update () {
		checkTaskTip ();
	}

	private void checkTaskTip(){
		curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
		if (curAnimatorStateInfo.normalizedTime >= 1f) {
			gameObject.SetActive(false);
		}
	}

	public void showTaskTip(int wavenums){
		waveNear.gameObject.SetActive (true);
		// The final wave is taken from the current chapter's resuceAnimalModeNums.
		if (wavenums == ChapterMgr.self.chaptersCtrl [Data.self.selectChapterI].resuceAnimalModeNums) {
			waveImg.texture = waveType [1];
			waveNums.gameObject.SetActive (false);
		} else {
			waveNums.setNumber(wavenums);
			waveNums.gameObject.SetActive (true);
			waveImg.texture = waveType [0];
		}
		gameObject.SetActive(true);
	}
	public void showTaskTip(int wavenums,int maxwave){
		waveNear.gameObject.SetActive (true);
		// The final wave, e.g. 5 of 5, shows waveType[1] without a number; other waves show their
		// number over waveType[0].
		if (wavenums == maxwave) {
			waveImg.texture = waveType [1];
			waveNums.gameObject.SetActive (false);
		} else {
			waveNums.setNumber(wavenums);
			waveNums.gameObject.SetActive (true);
			waveImg.texture = waveType [0];
		}
		gameObject.SetActive(true);
	}
}
