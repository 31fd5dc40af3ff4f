/*
 * Keeps this UI object alive across scene loads.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {
	
	
	void Awake () {

         DontDestroyOnLoad(gameObject);
	}
	

}
