/*
 * Slides an object along world Z at moveSpeed after a start delay. When it passes beyond a span
 * taken from the main camera's corner points, it jumps to the opposite end and pauses for
 * nextDelayTime. GetArea measures that span and the object's world size once per enable.
 */
using UnityEngine;
public class ChangeInCameraMove : MonoBehaviour {

	public MoveType moveType = MoveType.MoveToLeftOrRight;
	public float delayStartTime = 0 ;//持续一段时间开始
	public float nextDelayTime = 0 ;//持续一段时间开始
	public float moveSpeed = 0;


	private float myHeight;
	private float myWidth;

	private Transform myTF;

	private float limitY;
	private float limitZ;

	private float limitHeight;
	private float limitWidth;

	private float startDelay ;
	private float nextDelay ;

	private Vector3[] Areas = null;

	void Awake(){
		myTF = transform;
	}
	void OnEnable(){
		startDelay = delayStartTime;
		nextDelay = 0;
		// Clearing Areas makes GetArea measure again after each enable.
		Areas = null;
	}
	void Update () {

		startDelay -= Time.deltaTime;
		if(startDelay > 0) return;

		nextDelay -= Time.deltaTime;
		if(nextDelay > 0) return;

		GetArea();

		switch(moveType){
		case MoveType.MoveToLeftOrRight:

			Tool.SetPositionZ(myTF ,myTF.position.z + moveSpeed * Tool.deltaTime);
			if(moveSpeed < 0){
				// When moving toward lower Z, once the trailing edge passes limitZ, the object
				// restarts one width beyond limitZ + limitWidth.
				if(myTF.position.z + myWidth  < limitZ){
					myTF.position = new Vector3(myTF.position.x,myTF.position.y,limitZ + limitWidth + myWidth);
					nextDelay = nextDelayTime; 
				}

			}else if(moveSpeed > 0){
				if(myTF.position.z - myWidth > limitZ + limitWidth){
					myTF.position = new Vector3(myTF.position.x,myTF.position.y,limitZ - myWidth);
					nextDelay = nextDelayTime; 
				}			
			}
			break;

		case MoveType.Vertical:
		
			break;

		}

	}
	
	void GetArea(){

		if(Camera.main == null) return;
		if(Areas != null) return;

		// This is the texture size in pixels. The next lines turn half of it into a world offset
		// by a screen round trip at the object's depth, then double it.
		myWidth = myTF.GetComponent<Renderer>().material.mainTexture.width;
		myHeight = myTF.GetComponent<Renderer>().material.mainTexture.height;
		
		Vector3 V = Camera.main.WorldToScreenPoint(myTF.position);
		Vector3 VV = Camera.main.ScreenToWorldPoint(new Vector3(V.x - myWidth/2,V.y - myHeight/2,V.z));
		
		myWidth = Mathf.Abs(myTF.position.z - VV.z)*2;

		myHeight = Mathf.Abs(myTF.position.y - VV.y) * 2;
		
		Areas = Tool.GetCorners(Camera.main,Mathf.Abs(myTF.position.x - Camera.main.transform.position.x));

		limitY = Areas[2].y;

		limitZ = Areas[2].z;
		
		limitWidth = Areas[1].z - Areas[0].z;
		
		limitHeight = Areas[0].y - limitY;

	}
}
