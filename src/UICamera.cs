/*
 * Follows the player with a damped offset camera that stops scrolling at the edges of the current
 * room. The room is the z span between two door positions set by SetDoor. LateUpdate holds the
 * camera when a view edge reaches a door and releases it once the player is back within the normal
 * offset. SetCameraMove tweens to new offsets with DOTween and pauses following until it finishes.
 * GetCorners supplies the view rectangle used for the bounds checks, visibility tests and area
 * sizes, and Update publishes each frame's camera movement, which is zero while the camera is
 * held.
 */
using UnityEngine;
using DG.Tweening;

public class UICamera : MonoBehaviour {
	
	public static UICamera self;
	
	[System.NonSerialized]
	public Camera thisCamera;
	[System.NonSerialized]
	public Transform myTF;
	
	public Transform doorS;
	public Transform doorE;
	//震屏的相机
	public Transform ShakeScreenCamera;
	public Transform SkillCamera;
	
	private Vector3 CurDoorSPos;
	private Vector3 CurDoorEPos;
	public float cameraDampSpeed = 10.0f;// camera damping speed 
	
	public Transform lookTarget;//会移动的物体作为参考物体
	
	//摄像机上一帧的位置
	[System.NonSerialized]
	public Vector3 lastPositonV3;
	//摄像机这一帧移动的值
	[System.NonSerialized]
	public Vector3 curMoveV3;
	
	[System.Serializable]
	public class romArea
	{
		public Transform start;
		public Transform end;
	}
	
	[System.NonSerialized]
	public float TheCameraZArea;
	[System.NonSerialized]
	public float TheCameraYArea;
	[System.NonSerialized]
	public float[] AreaLeftPos = new float[2];
	
	//原始值保存
	public float Oriheigh;
	/// <summary>
	/// The Ori values are the default offsets from the target: depth along x, height along y and
	/// width along z. Start copies them into the working save values.
	/// </summary>
	public float Oriwide;
	public float Orideepth;
	private float savedeepth;
	private float savewide;
	private float saveHeigh;
	/// <summary>
	/// The z offset actually applied while following. It equals savewide except while a room edge
	/// holds the camera, when it takes the current camera-to-player gap.
	/// </summary>
	private float tempWide;
	
	[System.NonSerialized]
	public bool isCanMove;
	private bool isFindTarget;
	private bool isLockScene;
	private bool isshack;
	
	void Awake(){
		
		self = this;
		myTF = transform;
		thisCamera = GetComponent<Camera> ();
		//设置摄像机可以移动
		isCanMove = true;
		
	}
	           
	// Use this for initialization
	void Start () {
	
		savewide = Oriwide;
		savedeepth = Orideepth;
		saveHeigh = Oriheigh;
		tempWide = savewide;
		// Seeding the last position keeps the first frame's movement value from jumping.
		lastPositonV3 = myTF.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		// curMoveV3 is the camera's movement since the previous frame, forced to zero while held
		// at a room edge.
		curMoveV3 = myTF.position - lastPositonV3;
		
		if(isLockScene) {
		
			curMoveV3 = Vector3.zero;
		}
		lastPositonV3 = myTF.position;
		
	}
	
	void LateUpdate(){
		
		if (lookTarget == null) {
			if(isFindTarget)
				return;
			if(Player.self == null)
				return;
			// Set once, so the player is picked up only on the first frame it exists; the camera
			// then snaps to it and measures the view size.
			isFindTarget = true;
			
			lookTarget = Player.self.myTF;
			
			SetMoveToLookTarget();
			
			// Width in z and height in y of the view rectangle at distance savedeepth, taken from
			// the top-left, top-right and bottom-left corners.
			TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
			TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
		}
		
		if(!isCanMove) {
			return;
		}
		
		// Edge checks apply only while the target is strictly between the two doors.
		if(lookTarget.position.z > CurDoorSPos.z && lookTarget.position.z < CurDoorEPos.z){
			
			//如果屏幕左侧出界
			if(CurDoorSPos.z - GetCorners(savedeepth)[0].z >= 0) {
				
				// When the start door is inside or on the left edge of the view, the camera holds
				// and keeps the current gap, releasing once the gap is back within savewide.
				tempWide = myTF.position.z - Player.self.myTF.position.z;
				
				isLockScene = true;
			
				if(myTF.position.z - lookTarget.position.z <= savewide) {
				
					tempWide = savewide;
					
					isLockScene = false;
				}
			
			}
			
			//如果右侧出界
			if(CurDoorEPos.z - GetCorners(savedeepth)[1].z <= 1f) {
				
				// When the right edge is within 1 unit of the end door, the camera holds the same
				// way, releasing once the gap reaches savewide.
				tempWide = myTF.position.z - Player.self.myTF.position.z;
				
				isLockScene = true;
				
				if(myTF.position.z - lookTarget.position.z >= savewide) {
				
					tempWide = savewide;
					
					isLockScene = false;
				}
			
			}
			
		}
		
		if(!isLockScene){
			// Moves a fraction of the remaining distance each frame; for example, 10 * 0.02 = 0.2
			// closes 20% of the gap per frame.
			myTF.position = Vector3.Lerp (myTF.position,new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), cameraDampSpeed * Tool.deltaTime);
		}
			
		
	}
	
	void SetMoveToLookTarget(){
		
		myTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide);
		
	}
	
	//设置房间两个门之间的距离
	public void SetDoor(bool isDefault,Vector3 doorSPos,Vector3 doorEPos){
	
		// With isDefault the doors come from the doorS and doorE transforms. Either way the width
		// offset resets and any hold is released.
		if(isDefault) {
			
			CurDoorSPos = doorS.position;
			CurDoorEPos = doorE.position;
			
		}else {
		
			CurDoorSPos = doorSPos;
			CurDoorEPos = doorEPos;
		}
		
		tempWide = savewide;
		
		isLockScene = false;
	}
	
	//判断是否有目标在当前摄像头视角内，这里指x方向
	public bool IsInCameraView(Vector3 pos) {
		
		// Tests z only, against the left and right edges of the view at distance savedeepth.
		if(pos.z <= GetCorners(savedeepth)[1].z && pos.z >= GetCorners(savedeepth)[0].z){
			return true;
		}
		
		return false;
	}
	
	public bool IsInCameraView2(Vector3 pos) {
		
		// Tests y only, between the bottom and top edges of the view.
		if(pos.y <= GetCorners(savedeepth)[0].y && pos.y >= GetCorners(savedeepth)[2].y){
			return true;
		}
	
		return false;
	}
	
	public Vector3[] getCornersPos(){
		
		return GetCorners(savedeepth);
		
	}
	
	//得到摄像机四个角的世界坐标
	public Vector3[] GetCorners(float distance)
	    {
	        Vector3[] corners = new Vector3[4];
	        // Half extents of the view plane at the given distance. For example, a 60° field of
	        // view at distance 10 gives 10*tan30° ≈ 5.77 vertically and, at aspect 16/9, ≈ 10.26
	        // horizontally. Corner order is 0 top-left, 1 top-right, 2 bottom-left, 3
	        // bottom-right.
	        float halffov = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;
	        float targetAspect = Camera.main.aspect;
	        
	        float vHalfLength = distance * Mathf.Tan(halffov);
	        float hHalfLength = vHalfLength * targetAspect;
	
	        corners[0] = myTF.position - myTF.right * hHalfLength;
	        corners[0] += myTF.up * vHalfLength;
	        corners[0] += myTF.forward * distance;
	
	        corners[1] = myTF.position + myTF.right * hHalfLength;
	        corners[1] += myTF.up * vHalfLength;
	        corners[1] += myTF.forward * distance;
	
	        corners[2] = myTF.position - myTF.right * hHalfLength;
	        corners[2] -= myTF.up * vHalfLength;
	        corners[2] += myTF.forward * distance;
	
	        corners[3] = myTF.position + myTF.right * hHalfLength;
	        corners[3] -= myTF.up * vHalfLength;
	        corners[3] += myTF.forward * distance;       
			
			// Every call also records the bottom y and left z in AreaLeftPos.
			AreaLeftPos[0] = corners[2].y;
	
			AreaLeftPos[1] = corners[0].z;
	        
			return corners;
	    }
	
	//camMove
	//将摄像机移动到朝向该点
//	\param:  isDeafult:>是否使用默认摄像机距离
//	\param:  deepth 距离参数与目标距离
//	\param:  heigth 高度参数与目标高度
//	\param:  Twide 调整左右的参数
//	\param:  tm 时间移动时间
	public void SetCameraMove(bool isDeafult,float deepth,float heigh,float Twide,float tm){
	
		// Following stays off for the whole tween; OnComplete turns it back on and remeasures the
		// view area for the new depth.
		isCanMove = false;
		
		if(isDeafult) {
		
			savedeepth = Orideepth;
			saveHeigh = Oriheigh;
			savewide = Oriwide;
			
		}else {
		
			savedeepth = deepth;
			saveHeigh = heigh;
			savewide = Twide;
		}
		
		tempWide = savewide;
		
		// The tween target uses lookTarget's position at the moment of the call, so lookTarget
		// must already be set.
		myTF.DOMove(new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), tm).OnComplete(() => {
		
			TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
			TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
		
			isCanMove = true;
		});
		
	}
	
	//震屏
	public void shakeScreen() {
		
		// Only enables the shake camera object; nothing here turns it off.
		ShakeScreenCamera.gameObject.SetActive(true);
		
	}
	
	public void SetPlayerPos(Transform TF){
		
		// Places TF at the z where the follow offset would put the player for the current camera
		// position.
		Tool.SetPositionZ(TF,(myTF.position.z - savewide));
		
	}
	
	public void SetSkillCamera(bool isShow) {
		
		SkillCamera.gameObject.SetActive(isShow);
		
	}
}
