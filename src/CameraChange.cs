/*
 * Drives a turntable rig and its camera from LateUpdate through a state machine held in
 * cameraMoveType. setCameraMoveChange picks a state, zeroes the shared startTime and starts any
 * position tween. cameraMove then rotates this transform or cameraTF at that state's speed until
 * startTime passes the state's duration, then moves on: QUICK to BACK to NOMAL, MOVEIN to NULL,
 * and MOVEOUT to NOMAL. A callback set through setMoveAction fires once, on the next timed
 * transition.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class CameraChange : MonoBehaviour {
	public Transform cameraTF;
	public Transform cameraPosInit;
	public Transform cameraPosUpdate;
	public PanelCarport panelCarport;

	public float nomalSpeed;

	public float quickSpeed;
	public float quickTime;
	
	public float backSpeed;
	public float backTime;
	
	
	public float moveAngleSpeed;
	public float moveTime;


	public float selfRoundTime;
	
	
	[System.NonSerialized]
	public CameraMoveType cameraMoveType;
	float startTime;
	
	Tween rotationRoundSelf;
	
	public void SetRoundSelf(bool round){
		beRoundSelf = round;
	}
	
	//action在相机开始返回时实行
	
	System.Action backAction;

	float _roundangle;

	void LateUpdate(){
		cameraMove();
	}

	void OnEnable(){
		beRoundSelf=true;
	}
	//是否选择状态械自转
	bool beRoundSelf;

	void cameraMove(){
		bool move=false;
		switch(cameraMoveType){
		case CameraMoveType.NOMAL:
			if(beRoundSelf){
				// Rotating around its own position on world up turns the rig in place. Speeds are
				// degrees per second, scaled by Time.deltaTime.
				transform.RotateAround(transform.position, Vector3.up, nomalSpeed * Time.deltaTime);
			}
			
			cameraTF.position=cameraPosInit.position;
			break;
		case CameraMoveType.QUICK:
			transform.RotateAround(transform.position, Vector3.up, quickSpeed * Time.deltaTime);
			startTime+=Time.deltaTime;
			if(startTime>=quickTime){
				move=true;
				setCameraMoveChange(CameraMoveType.BACK);
			}
			break;
		case CameraMoveType.BACK:

			transform.RotateAround(transform.position, Vector3.up, backSpeed * Time.deltaTime);
				
			startTime+=Time.deltaTime;
			if(startTime>=backTime){
				move=true;
				setCameraMoveChange(CameraMoveType.NOMAL);
			}	
			break;
		case CameraMoveType.MOVEIN:
			// MOVEIN turns the camera itself while its DOMove runs for the same moveTime. For
			// example, moveAngleSpeed 30 and moveTime 2 give about 60 degrees, and MOVEOUT turns
			// it back by about the same amount.
			cameraTF.RotateAround(cameraTF.position, Vector3.up, moveAngleSpeed * Time.deltaTime);
			
			startTime+=Time.deltaTime;
			if(startTime>=moveTime){
				move=true;
				// Entering NULL stops all per-frame movement, since no case handles it.
				setCameraMoveChange(CameraMoveType.NULL);

				if(panelCarport.carportType==0){
					// Subtracting 360 with FastBeyond360 makes each loop one full turn instead of
					// no rotation. SetLoops(-1) repeats it until MOVEOUT kills it.
					Vector3 roundAngle=panelCarport.tankCarport.transform.localEulerAngles+new Vector3(0,-360,0);
					rotationRoundSelf=panelCarport.tankCarport.transform.DOLocalRotate(roundAngle,selfRoundTime,RotateMode.FastBeyond360).SetLoops(-1);
				}else{
					Vector3 roundAngle=panelCarport.planeCarport.transform.localEulerAngles+new Vector3(0,-360,0);
					rotationRoundSelf=panelCarport.planeCarport.transform.DOLocalRotate(roundAngle,selfRoundTime,RotateMode.FastBeyond360).SetLoops(-1);
				}

			}
			break;
		case CameraMoveType.MOVEOUT:
			cameraTF.RotateAround(cameraTF.position, Vector3.up, -(moveAngleSpeed*Time.deltaTime));
			
			startTime+=Time.deltaTime;
			if(startTime>=moveTime){
				move=true;
				setCameraMoveChange(CameraMoveType.NOMAL);
			}
			break;
		}
		if(move){
			if(backAction!=null){
				backAction();
				backAction=null;
			}
		}
	}
	
	public void setCameraMoveChange(CameraMoveType type){
		cameraMoveType=type;
		startTime=0;
		if(type==CameraMoveType.MOVEIN){
			cameraTF.DOMove(cameraPosUpdate.position, moveTime);
		}else if (type==CameraMoveType.MOVEOUT){
			cameraTF.DOMove(cameraPosInit.position, moveTime);
			if(rotationRoundSelf!=null){
				rotationRoundSelf.Kill();
			}
			rotationRoundSelf=null;
		}
	}
	public void setMoveAction(System.Action action){
		backAction=action;
	}
}
