/*
 * Shows a one-shot hit effect whose sprite is chosen by the HitAniType's integer value, and hides
 * it when animator layer 0 finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitAni : MonoBehaviour {
	public Transform ani;
	public Animator myAnimator;
	public Image aniImg;
	public Sprite[] aniImgs;
	private bool beShowAni;
	private AnimatorStateInfo curAnimatorStateInfo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		checkTaskTip ();
	}

	private void checkTaskTip(){
		curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
		if (curAnimatorStateInfo.normalizedTime >= 1f) {
			beShowAni = false;
			gameObject.SetActive(false);
		}
	}

	public void showHitAni(HitAniType type){
		// beShowAni is cleared only when the animation ends, so requests made while one is playing
		// are dropped.
		if (beShowAni)return;
		beShowAni = true;
		int showIndex = (int)type;
		aniImg.sprite = aniImgs [showIndex];
		gameObject.SetActive (true);
	}
}
