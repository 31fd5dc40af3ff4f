using UnityEngine;

/// <summary>
/// Level类
/// </summary>
public class LE : Biont {
    public static LE self;

    // Use this for initialization
    void Start () {
        // Set in Start, so reading self from another Awake can still see null.
        self = this;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
