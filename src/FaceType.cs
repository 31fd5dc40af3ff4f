using UnityEngine;

public enum FaceType{
	/// <summary>
	/// Explicit values 0 to 7; an unset field reads as Nomal.
	/// </summary>
	Nomal = 0,			// 平静
	Attack = 1,			// 进攻
	Deformation1 = 2,	// 变形
	Deformation2 = 3,	// 变形
	Hurt = 4,			// 受伤
	Idle = 5,			// 待机
	Provocation = 6,	// 挑衅
    DeadReady = 7,      // 死亡准备
}
