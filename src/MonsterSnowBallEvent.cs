using UnityEngine;

public class MonsterSnowBallEvent : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Animation event handler; shakes the screen only when the object is in camera view.
    /// </summary>
    void playShake()
    {
        if (CameraMgr.self.IsInCameraView(transform.position))
        {
            CameraMgr.self.shakeScreen(ShakeType.shakeType3);
        }
    }
}
