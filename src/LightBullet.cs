using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds line-renderer settings for a light bullet; no behaviour runs each frame.
/// </summary>
public class LightBullet : MonoBehaviour {
    public LineRenderer LineRender;
    public bool isShootThrough;
    Vector3 SartPos;
    Vector3 EndPos;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
