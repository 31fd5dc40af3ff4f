/*
 * Shows or hides this object according to the given flag.
 */
using UnityEngine;

public class GoRight : MonoBehaviour {

	void Start () {	
	}

	void Update () {
	}

	public void showGoRight(bool beshow){
		gameObject.SetActive (beshow ? true : false);
	}
}
