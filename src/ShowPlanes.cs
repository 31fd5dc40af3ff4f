/*
 * Clones each plane prefab from Data into its slot at Start and shows one plane display root at a
 * time. On a change it turns that root relative to the camera yaw and plays that plane's sound.
 */
using UnityEngine;

public class ShowPlanes : MonoBehaviour {

	public Transform[] uiPlane;
	public Transform[] planesItems;
	public Transform cameraTF;

	/// <summary>
	/// Sized to Data.MaxFollowC, so the prefab list must be no longer than this or than
	/// planesItems.
	/// </summary>
	private Transform[] planes = new Transform[Data.MaxFollowC];

	public float MoveOutTime;
	public float MoveInTime;

	void Start () {
		CloneRole();
	}

	void Update () {
		
	}

	void CloneRole(){
		for (int i = 0; i < Data.self.UiRole_Plane.Length; i++) {
			planes[i] = Instantiate(Data.self.UiRole_Plane[i]) as Transform;
			planes[i].SetParent(this.planesItems[i], false);
		}
	}
	
	public void showChangePlanes(int index){

		hideTanks();
		uiPlane[index].gameObject.SetActive(true);	
		// The yaw is the camera yaw minus 50; for example, 90 gives 40.
		uiPlane[index].eulerAngles = new Vector3(0, cameraTF.eulerAngles.y - 50, 0);

		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_Plane[index]);
	}

	public void showPlanes(int roleI){
		hideTanks();
		uiPlane[roleI].gameObject.SetActive(true);
	}

	void hideTanks(){
		for (int i = 0; i < uiPlane.Length; i++) {
			
			uiPlane[i].gameObject.SetActive(false);
		}
	}
}
