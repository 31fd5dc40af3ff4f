using UnityEngine;
//扣除道具类型
public enum CostTypeEnum{
	/// <summary>
	/// No member is 0, so a default-initialized field holds an unnamed value.
	/// </summary>
	Cost_Diamond = 1,			//扣除钻石
	Cost_Coins = 2,				//扣除金币
}
