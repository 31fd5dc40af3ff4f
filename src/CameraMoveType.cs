using UnityEngine;
/// <summary>
/// 摄像机移动方式
/// </summary>
public enum CameraMoveType{
	/// <summary>
	/// Explicit numbers; NULL 0 is what an unset field holds.
	/// </summary>
	NULL = 0,		// 无
	NOMAL = 1,		// 普通
	QUICK = 2,		// 快速
	BACK = 3,		// 倒退
	MOVEIN = 4,		// 快速进入
	MOVEOUT = 5,	// 快速离开
}
