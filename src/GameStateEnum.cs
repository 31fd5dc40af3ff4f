using UnityEngine;

/// <summary>
/// Only ST_GamePanel is numbered; the rest follow 1 to 5 in order, so insert only at the end.
/// </summary>
public enum GameStateEnum{
	/// <summary>
	/// 游戏场景
	/// </summary>
	ST_GamePanel = 0,
	/// <summary>
	/// 主界面
	/// </summary>
	ST_MainMenu,
	/// <summary>
	/// 选择捕快
	/// </summary>
	ST_SelectTank,
	/// <summary>
	/// 熊飞机
	/// </summary>
	ST_SelectPlane,
	/// <summary>
	/// 选择关卡
	/// </summary>
	ST_SelectChapter,
    /// <summary>
    /// 商店
    /// </summary>
    ST_Shop,
}
