using UnityEngine;

public enum ChapterType{
	/// <summary>
	/// An unset field reads as NonLockScene, value 0.
	/// </summary>
	NonLockScene = 0,		//非锁定关卡
	LockScene = 1,			//锁定关卡
}
