/*
 * Missile that climbs along its forward axis to FlyHeight above where it was enabled and waits for
 * SetTarget. It then turns toward the target with a DOTween rotation and flies on at EndFlySpeed.
 * It recycles itself when outside the camera view or on touching the scene or enemy layer,
 * spawning DeadEffect on impact.
 */
using UnityEngine;
using DG.Tweening;

public class T3Missile : MonoBehaviour {
	public GameObject DeadEffect;     //死亡特效
	public float FlyHeight;           //起飞高度
	public float StartFlySpeed;       //起飞速度  
	public float EndFlySpeed;         //搜索到敌人后结束的飞行速度
	
	public float rotateTm;            //动画时间

	float tempFlyHigh;               //起飞后悬停的高度

	Transform MyTF;

	public Vector3 TargetPos;        //发现的敌人的位置

	bool isFindTarget = false;        //是否发现目标（爆炸物单个搜索敌人)
	bool isRotate = false;            //是否开始转动

	bool isSetTarget = false;

	public AudioClip DeadAudioClip;  
	/// <summary>
	/// This is shared by every missile. Each SetTarget call resets it to 0, so one impact sound
	/// plays per targeting round, however many missiles hit.
	/// </summary>
	static int Index = 0;


	void Awake(){
		MyTF = transform;
	}
	void Start(){

	}

	void OnEnable(){
		isFindTarget = false;
		isRotate = false;
		isSetTarget = false;

		tempFlyHigh = MyTF.position.y + FlyHeight;
	}

	public void SetTarget(Vector3 target,int index){
		TargetPos = target;
		isSetTarget = true;
	
		Index = 0;
	}

	//执行方向转动
	void AimTarget(){
		float angle = 0;
		// Vector3.Angle is unsigned, so the sign is set here. A target at or above the missile
		// gives a negative X angle, which pitches the nose up.
		angle = Vector3.Angle(Vector3.forward,TargetPos - MyTF.position);
		angle = TargetPos.y >= MyTF.position.y ? -angle : angle;
		MyTF.DORotate(new Vector3(angle,0,0),rotateTm).OnComplete(()=>{

			isRotate = true ;
	
		});
	}


	void Update(){

		if(!CameraMgr.self.IsInCameraView(MyTF.position)){
			Pool.SetRecycleOrDestroy(gameObject);
		}

		if(!isRotate){

			// The missile keeps climbing until it is within 0.5 units of the hover height. Aiming
			// starts only after that, and only once a target has been set.
			if(Mathf.Abs(MyTF.position.y - tempFlyHigh) > 0.5 ){
				MyTF.Translate(Vector3.forward * StartFlySpeed * Tool.deltaTime);
			}
			else if(!isFindTarget && isSetTarget){
						
				AimTarget();
				isFindTarget = true;
				
			}


		}
		else{
			MyTF.Translate(Vector3.forward * EndFlySpeed * Tool.deltaTime);
		}
	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == Data.self.sceneLayer || other.gameObject.layer == Data.self.enemyLayer){
			Data.self.objectPool.SetSpawn(DeadEffect,MyTF.position,Quaternion.identity);
			Pool.SetRecycleOrDestroy(gameObject);

			if(DeadAudioClip && Index < 1){
			
				Index++;
				SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
			}

		}
	}
}
