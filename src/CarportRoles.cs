/*
 * Builds the carport's role models from Data's plane or tank prefab list, then slides this holder
 * between its start position and a camera corner with DOTween. ShowChangeRoles stores the current
 * role index, shows one display root and turns it to face the camera. The move and rotation
 * methods then act on that index. A move-in snaps the holder away from its start, tweens it back,
 * and on finish asks the role's UiRole to play its appearance. Tank roles 5 and 6 instead drop
 * from above, with a sound and a come-in animation.
 */
using UnityEngine;
using DG.Tweening;

public class CarportRoles : MonoBehaviour {

	public RoleType roleType;

	public Transform[] uiRoles;
	public Transform[] rolesItem;
	private Transform[] roles;
	public Transform controlCamera;
	public UICamera cameraTF;

	[KV.VisibilityWithEnum("roleType", true, new int[] { (int)RoleType.T_Tank })]
	public AudioClip Tank6ComeInAudio;

	[KV.VisibilityWithEnum("roleType", true, new int[] { (int)RoleType.T_Tank })]
	public AudioClip Tank7ComeInAudio;

	[KV.VisibilityWithEnum("roleType", true, new int[] { (int)RoleType.T_Tank })]
	public Transform Tank6ComeInAni;

	[KV.VisibilityWithEnum("roleType", true, new int[] { (int)RoleType.T_Tank })]
	public Transform Tank7ComeInAni;

	public float MoveOutTime;
	public float MoveInTime;

	private Vector3 initPos;
	private Vector3 initTank6ComeAni;

	void Awake () {

		CloneRole();
	}
		

	/// <summary>
	/// The come-in animations start hidden on each enable and are turned on only by a move-in of
	/// tank role 5 or 6.
	/// </summary>
	void OnEnable(){
	
		if(Tank6ComeInAni){
			Tank6ComeInAni.gameObject.SetActive(false);
		}

		if(Tank7ComeInAni){
			Tank7ComeInAni.gameObject.SetActive(false);
		}
	}

	void CloneRole(){

		if(roleType == RoleType.T_Plane){
			roles = new Transform[Data.self.UiRole_Plane.Length];
		}else{
			roles = new Transform[Data.self.UiRole_Tank.Length];
		}

		for (int i = 0; i < roles.Length; i++) {
			if(roleType == RoleType.T_Plane){
				roles[i] = Instantiate(Data.self.UiRole_Plane[i]) as Transform;
			}else{
				roles[i] = Instantiate(Data.self.UiRole_Tank[i]) as Transform;
			}
			// worldPositionStays false keeps the prefab's local pose under its slot, so rolesItem
			// needs at least as many entries as the prefab list.
			roles[i].SetParent(this.rolesItem[i], false);

			roles[i].GetComponent<UiRole>().setRoleI(i);
		}

		initPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

		// The camera-to-holder distance is taken once and is the depth at which the move targets
		// read the camera corners.
		distance = Vector3.Distance(transform.position, cameraTF.transform.position);

		if(Tank6ComeInAni){
			initTank6ComeAni = new Vector3(Tank6ComeInAni.position.x, Tank6ComeInAni.position.y, Tank6ComeInAni.position.z);
		}
	}

	void Update(){
	
		// Pins the tank 6 animation to its captured world position every frame, so it stays at
		// that spot whatever moves around it.
		if(Tank6ComeInAni){
			Tank6ComeInAni.position = initTank6ComeAni;
		}
	}


	private float moveTime;

	private bool beMoveOut;
	private bool beMoveIn;

	private int roleI;

	private float distance;
	public void moveRightInRoles() {

		float moveTm = MoveOutTime;

		// Tank roles 5 and 6 drop from 18 units above with InExpo, over twice MoveOutTime (e.g.
		// 0.5 gives 1 second), or over the role's downTM when the role and holder are active and
		// beBinXue is set.
		if(roleI == 5 || roleI == 6){
			if(roleType == RoleType.T_Tank){//坦克
				
				moveTm = MoveOutTime * 2f;
				if(Tank6ComeInAudio && roleI == 5){
					SoundEffectMgr.self.SetPlayEffectAC(Tank6ComeInAudio);
				}else if(Tank7ComeInAudio && roleI == 6){
					SoundEffectMgr.self.SetPlayEffectAC(Tank7ComeInAudio);
				}
				
				
				if(roleI == 5 && Tank6ComeInAni){//空降兵
					Tank6ComeInAni.gameObject.SetActive(true);
					
				}else if(roleI == 6 && Tank7ComeInAni){//卡萨巨人
					Tank7ComeInAni.gameObject.SetActive(true);
				}
				
				if(roles[roleI].gameObject.activeSelf && gameObject.activeSelf && roles[roleI].GetComponent<UiRole>().beBinXue){
					moveTm = roles[roleI].GetComponent<UiRole>().downTM;
				}
				
				DoRoleMoveIn(initPos, initPos + new Vector3(0, 18, 0), moveTm, Ease.InExpo);
				
				return;
			}
		}


		// Other roles start at the x and z of corner 3 at the stored distance, keep the holder's
		// own height, and tween linearly back.
		Vector3[] corners = cameraTF.GetCorners(distance);
		Vector3 end = new Vector3(corners[3].x, transform.position.y, corners[3].z);
		
		DoRoleMoveIn(initPos, end, moveTm, Ease.Linear);
	}

	public void moveLeftInRoles() {

		float moveTm = MoveOutTime;

		if(roleI == 5 || roleI == 6){
			if(roleType == RoleType.T_Tank){//坦克

				moveTm = MoveOutTime * 2f;
				if(Tank6ComeInAudio && roleI == 5){
					SoundEffectMgr.self.SetPlayEffectAC(Tank6ComeInAudio);
				}else if(Tank7ComeInAudio && roleI == 6){
					SoundEffectMgr.self.SetPlayEffectAC(Tank7ComeInAudio);
				}


				if(roleI == 5 && Tank6ComeInAni){//空降兵
					Tank6ComeInAni.gameObject.SetActive(true);

				}else if(roleI == 6 && Tank7ComeInAni){//卡萨巨人
					Tank7ComeInAni.gameObject.SetActive(true);
				}

				if(roles[roleI].gameObject.activeSelf && gameObject.activeSelf && roles[roleI].GetComponent<UiRole>().beBinXue){
					moveTm = roles[roleI].GetComponent<UiRole>().downTM;
				}
				
				
				
				DoRoleMoveIn(initPos, initPos + new Vector3(0, 18, 0), moveTm, Ease.InExpo);
				
				return;
			}
		}

		Vector3[] corners = cameraTF.GetCorners(distance);
		Vector3 end = new Vector3(corners[0].x, transform.position.y, corners[0].z);

		DoRoleMoveIn(initPos, end, moveTm, Ease.Linear);
	}

	/// <summary>
	/// Places the holder at newPos at once, then tweens it to inPos. The callback rechecks activity
	/// because the role or holder can be deactivated while the tween runs.
	/// </summary>
	private void DoRoleMoveIn(Vector3 inPos, Vector3 newPos, float moveTM, Ease ease = Ease.Linear){
		transform.position = newPos;
	
		transform.DOMove(inPos, moveTM).SetEase(ease).OnComplete(delegate() {

			if(roles[roleI].gameObject.activeSelf && gameObject.activeSelf){
				roles[roleI].GetComponent<UiRole>().showRoleAppear(null, true);
			}
		});
	}
	
	/// <summary>
	/// Only the target is set, so the holder leaves from wherever it currently is, after
	/// MoveOutTime.
	/// </summary>
	public void moveRightOutRoles() {
		Vector3[] corners = cameraTF.GetCorners(distance);
		Vector3 end = new Vector3(corners[3].x, transform.position.y, corners[3].z);

		transform.DOMove(end, MoveOutTime);
	}

	public void moveLeftOutRoles() {
		Vector3[] corners = cameraTF.GetCorners(distance);
		Vector3 end = new Vector3(corners[0].x, transform.position.y, corners[0].z);
		
		transform.DOMove(end, MoveOutTime);
	}

	public Tween SetRoleRotationRound(){
	
		// Turns -360 degrees on local y every 5 seconds. FastBeyond360 keeps the full turn instead
		// of reducing it to zero, and -1 loops repeat forever, so the caller must kill the
		// returned tween.
		Vector3 end = uiRoles[roleI].localEulerAngles + new Vector3(0, -360, 0);
		Tweener twClockwise = uiRoles[roleI].DOLocalRotate(end, 5, RotateMode.FastBeyond360);
		Tween twRound = twClockwise.SetLoops(-1, LoopType.Restart);

		return twRound;
	}

	public void ShowChangeRoles(int index) {
		// This stored index drives every later move, rotation and special animation call.
		roleI = index;
		hideRoles();
		PanelCarport.self.camerachange.SetRoundSelf(true);

		uiRoles[index].gameObject.SetActive(true);
	
		// The yaw is set relative to the camera: 30 degrees off for tank 2 and 60 for the rest.
		// For example, a camera yaw of 90 gives 60 or 30.
		if(roleType == RoleType.T_Tank && index == 2){
			uiRoles[index].eulerAngles = new Vector3(0, cameraTF.transform.eulerAngles.y - 30, 0);
			
		}else{
			uiRoles[index].eulerAngles = new Vector3(0, cameraTF.transform.eulerAngles.y - 60, 0);
		}


		// tank7Ani is switched only for tanks, so a plane selection leaves it as it was.
		if(roleType == RoleType.T_Tank && index == 6){
			PanelCarport.self.tank7Ani.SetActive(true);

		}else if(roleType == RoleType.T_Tank){
			PanelCarport.self.tank7Ani.SetActive(false);
		}
	}

	/// <summary>
	/// The parameter hides the roleI field, so this shows a role without changing the stored index.
	/// </summary>
	public void ShowTanks(int roleI){
		hideRoles();
		uiRoles[roleI].gameObject.SetActive(true);

		roles[roleI].GetComponent<UiRole>().showRoleStand();
	}

	void hideRoles(){
		for (int i = 0; i < uiRoles.Length; i++) {
			
			uiRoles[i].gameObject.SetActive(false);
		}
	}

	public void ShowSpecialAni(){
		roles[roleI].GetComponent<UiRole>().SetShowSpecialAni();
	}

}
