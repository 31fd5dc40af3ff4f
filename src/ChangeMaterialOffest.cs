/*
 * Scrolls the renderer's main texture offset at a per-second speed, using scaled or unscaled delta
 * time. Each axis is folded back by one when it passes ±1.
 */
using UnityEngine;

public class ChangeMaterialOffest : MonoBehaviour {

	private Renderer thisRenderer;
	
	public bool isIgnoreTimeScale = false;		//是否忽略游戏步进
	
	
	public float x ;
	public float y;

	
	float MoveX ;
	float MoveY ;
	
	Vector2 V2 = Vector2.zero;

	void Awake(){
		thisRenderer = GetComponent<Renderer>();
	}
	void OnEnable(){
		MoveX = x;
		MoveY = y;
		V2 = thisRenderer.material.mainTextureOffset;
	}

	void Update () {


		if (isIgnoreTimeScale)
		{
			V2 = new Vector2(V2.x + MoveX * Tool.unscaledDeltaTime, V2.y + MoveY * Tool.unscaledDeltaTime);
		}
		else
		{
			V2 = new Vector2(V2.x + MoveX * Time.deltaTime, V2.y + MoveY * Time.deltaTime);
		}

		// Example: 0.98 plus a 0.05 step gives 1.03, which is stored as 0.03.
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


	/// <summary>
	/// 设置速度.
	/// </summary>
	/// <param name="moveX">Move x.</param>
	/// <param name="moveY">Move y.</param>
	public void setMove(float moveX,float moveY){
		// Overrides the speeds taken from x and y until the next OnEnable resets them.
		MoveX = moveX;
		MoveY = moveY;
	}
}
