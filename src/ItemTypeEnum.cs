using UnityEngine;

public enum ItemTypeEnum{
	/// <summary>
	/// Starts at 1; an unset field holds 0, which names no item type.
	/// </summary>
	Item_Buy = 1,				//购买道具
	Item_LockChapter = 2,		//购买关卡
	Item_UpWeapon = 3,			//武器道具
	Item_UpRole = 4,			//角色道具
}
