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
}
