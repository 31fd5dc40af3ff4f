using UnityEngine;
/// <summary>
/// 敌人创建模式
/// 依次出现 and 随机
/// </summary>
public enum EnemyCreatType{
	/// <summary>
	/// Explicit values; an unset field reads as Lock, the ordered mode.
	/// </summary>
	Lock = 0,			//按顺序依次出现
	Freedom = 1,		//随机出现
	Attack = 2,			//攻击模式：玩家可一直前进，不受大门限制
	GateEnemy = 3,		//关门怪攻击模式：怪物转向玩家
	follow = 4,			//甩狗模式
	None = 5,			//攻击模式下无怪物创建类型
}
