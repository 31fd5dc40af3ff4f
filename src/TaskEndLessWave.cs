/*
 * Shows the endless-mode wave number and hides itself once animator layer 0 has played through.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskEndLessWave : MonoBehaviour {
	public SpriteNumber endLessWaveNum;
	public Animator myAnimator;
	
	// Update is called once per frame
	void Update () {
		if (myAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1) {
			
			gameObject.SetActive (false);
		}
	}

	public void SetShowEndLessWave(int num){
		endLessWaveNum.setNumber (num);
		gameObject.SetActive(true);
	}

}
