using UnityEngine;

public enum EnemyComeType{
	/// <summary>
	/// Explicit values; an unset field reads as balloonUp.
	/// </summary>
	balloonUp = 0,			//出现的气球上浮
	balloonDown = 1,		//出现的气球下浮
}
