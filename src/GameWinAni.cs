/*
 * Plays a win sound, shows this object and stores a callback; each frame it polls animator layer
 * 0, and once the clip has played through it runs the callback and hides itself. The callback
 * therefore runs once per showing.
 */
using UnityEngine;
using System;

public class GameWinAni : MonoBehaviour {
	public Animator win_animator;
	private AnimatorStateInfo win_animatorstateinfo;
	private Action backAction;
	private int soundindex;

	void Update () {
		checkWinAni();
	}

	public void showWinAni(Action back){
		if (Data.self.endlessMode) {
			// Endless mode steps through E_EndlessSuccess in order and wraps to 0 at the end.
			soundindex++;
			if(soundindex>=SoundEffectMgr.self.E_EndlessSuccess.Length)soundindex=0;
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_EndlessSuccess [soundindex]);		}
		else SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Pass_Level [UnityEngine.Random.Range (0, 1)]);
		gameObject.SetActive (true);
		backAction = back;
	}

	private void checkWinAni(){
		win_animatorstateinfo = win_animator.GetCurrentAnimatorStateInfo (0);
		if (win_animatorstateinfo.normalizedTime >= 1f) {
			if(backAction != null)backAction();
			gameObject.SetActive (false);
		}
	}
}
