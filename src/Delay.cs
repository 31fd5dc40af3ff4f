/*
 * Deactivates its GameObject on Start and reactivates it and its children delayTime seconds later
 * via Invoke.
 */
using UnityEngine;

public class Delay : MonoBehaviour {
	
	public float delayTime = 1f ;

	void Start () {
		gameObject.SetActiveRecursively(false);
		Invoke("DelayFunc",delayTime);
	}
	
	void DelayFunc () {
		gameObject.SetActiveRecursively(true);
	}

}
