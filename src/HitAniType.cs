using UnityEngine;

public enum HitAniType{
	/// <summary>
	/// Explicit values 0 to 3; an unset field reads as CZ.
	/// </summary>
	CZ = 0,			//撑住
	GDPL = 1,		//跟打频率
	WRND = 2,		//无人能挡
	ZLH = 3,		//造类画
}
