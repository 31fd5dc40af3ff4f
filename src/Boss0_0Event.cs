/*
 * Forwards its own playMoveAudio call to the assigned Boss0_0.
 */
using UnityEngine;

public class Boss0_0Event : MonoBehaviour {
    public Boss0_0 target;
	void Start () {
		
	}
	
	void Update () {
		
	}
    void playMoveAudio()
    {
        target.playMoveAudio();
    }
}
