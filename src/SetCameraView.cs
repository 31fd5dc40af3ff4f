/*
 * Trigger zone that, when the player first enters it, passes its configured depth, height, width
 * and duration, or the default flag, to CameraMgr.self.SetCameraMove, at most once per enable.
 */
using UnityEngine;

public class SetCameraView : MonoBehaviour {

	public bool isDefault;
	[KV.VisibilityWithBoolAttribute("isDefault",false)]
	public float CameraSetDeepth; 
	[KV.VisibilityWithBoolAttribute("isDefault",false)]
	public float CameraSetWide; 
	[KV.VisibilityWithBoolAttribute("isDefault",false)]
	public float CameraSetHeigh;
	public float ViewTm; 

	private bool isCollider;

	// Use this for initialization
	void Start () {

	}

	void OnEnable() {
		// Re-arms the zone each time the object is enabled.
		isCollider = false;
	}
	
	void OnTriggerEnter(Collider other) {
	
		if(isCollider) {return;}
		// Requires both the player layer and a Player component before firing.
		if(other.gameObject.layer == Data.self.playerLayer) {
			
			Player cs = other.GetComponent<Player>();
			if(cs != null) {
			
				CameraMgr.self.SetCameraMove(isDefault,CameraSetDeepth,CameraSetHeigh,CameraSetWide,ViewTm);
			
				isCollider = true;
			}
		
		}
	}
	
}
