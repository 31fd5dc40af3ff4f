using UnityEngine;

public enum HurtType{
	NON = 0,
	Red = 1,
	/// <summary>
	/// Values continue implicitly after Red, Stun 2 through Down 8; append only at the end.
	/// </summary>
	Stun,
	Forzen,     // 冰冻
	SpecialHurt,// 灼烧
	Immobilize, // 定身
	Fly,		// 飞行
	HardHurt,	// 重击
    Down, // 击倒
}
