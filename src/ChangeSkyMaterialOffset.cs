/*
 * Scrolls the main texture offset, choosing the X speed each frame from the camera manager's
 * movement along Z. The Y speed stays fixed at y.
 */
using UnityEngine;

public class ChangeSkyMaterialOffset : MonoBehaviour {
	
	private Renderer thisRenderer;
	
	public bool isIgnoreTimeScale = false;		//是否忽略游戏步进
	
	
	[CNName("静止时")]
	public float x1 ;

	[CNName("向前")]
	public float x2 ;

	[CNName("向后")]
	public float x3 ;

	public float y;
	
	
	float MoveX ;
	float MoveY ;
	
	float curMoveX;
	
	Vector2 V2 = Vector2.zero;
	
	void Awake(){
		thisRenderer = GetComponent<Renderer>();
	}
	void OnEnable(){
		MoveX = x1;
		MoveY = y;
		V2 = thisRenderer.material.mainTextureOffset;
	}
	
	void Update () {

		// Positive Z movement uses x2, no movement uses x1, and negative movement uses x3.
		if(CameraMgr.self.curMoveV3.z > 0){
			curMoveX = x2;		
		}else if(CameraMgr.self.curMoveV3.z == 0){
			curMoveX = x1;
		}else if(CameraMgr.self.curMoveV3.z < 0){
			curMoveX = x3;
		}
		
		
		if (isIgnoreTimeScale)
		{
			V2 = new Vector2(V2.x + curMoveX * Tool.unscaledDeltaTime, V2.y + MoveY * Tool.unscaledDeltaTime);
		}
		else
		{
			V2 = new Vector2(V2.x + curMoveX * Time.deltaTime, V2.y + MoveY * Time.deltaTime);
		}
		
		// Each axis is pulled back by one once it passes ±1, so the offset stays near that range
		// whatever the sign of the speed.
		if(V2.x > 1){
			V2.x -= 1;
		}
		else if(V2.x < -1){
			V2.x += 1;
		}
		
		if(V2.y > 1){
			V2.y -= 1;
		}
		else if(V2.y < -1){
			V2.y += 1;
		}

		thisRenderer.material.mainTextureOffset = V2 ;
		
	}
}
