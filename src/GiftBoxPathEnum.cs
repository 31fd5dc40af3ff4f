using UnityEngine;
public enum GiftBoxPathEnum{
	/// <summary>
	/// Starts at 1; an unset field holds 0, which names no path.
	/// </summary>
	Path_LoginClose = 1,		//登录关闭后触发
	Path_SelectTank = 2,		//选择坦克中弹出
	Path_SelectPlane = 3,		//选择飞机中弹出
	Path_SelectChapter = 4,		//选择关卡界面弹出
	Path_Settle = 5,			//结算界面弹出
}
