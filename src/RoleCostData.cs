/*
 * Holds the configured price and stat tables, exposed through the static self, and derives attack,
 * fight power and repair cost from them. Attack grows linearly with level. Fight power weights
 * attack and HP by per-role multipliers, with HP read from Data's property tables. self is set in
 * Start, so it is null until this component's Start has run.
 */
using UnityEngine;
using System;



[System.Serializable]
public class CostDatas
{
	public Constant.T_IitemType costType;	//价格类型
	[KV.VisibilityWithEnum("costType",true,2)]
	public int SdkId;
	public int costNum;//价格数量
}

[System.Serializable]
public class RoleCost
{
	public CostDatas buyRoleCost;
	public bool beUseDebris;	//是否可以用碎片购买
	[KV.VisibilityWithBool("beUseDebris",true)]
	public Constant.T_IitemType debrisType;
	[KV.VisibilityWithBool("beUseDebris",true)]
	public int costDedirsNum;	//碎片价格
}


[System.Serializable]
public class RoleProperty
{
	public int starLv;					//明星等级
	public int baseAttack;				//基础攻击力
	public int attackWithLevel;			//等级与攻击力关系
	public float fightMulitpleWithHp;	//战力和生命值的倍率
	public float fightMulitpleWithAttack;//战力和攻击值的倍率
}

//角色价格数据
public class RoleCostData : MonoBehaviour 
{
	public static RoleCostData self;
	
	//修理价格
	public RepairCostData[] repairCost;

	//最大等级
	public int MaxLevel;
	//直接到最高级的花费
	public CostDatas maxLevelCost;

	//战车属性
	public RoleProperty[] tankProperty;
	//战机属性
	public RoleProperty[] planeProperty;

	//战车价格
	public RoleCost[] buyTankCost;
	//战机价格
	public RoleCost[] buyPlaneCost;

	//角色升级花费
	public CostDatas[] upLVCost;

	void Start()
	{
		self = this;
	}
	//返回当前角色攻击力
	public int getRoleAttack(RoleType roleType, int roleI, int lv)
	{
		if (roleType == RoleType.T_Tank)
		{
			// baseAttack 10 with attackWithLevel 5 at level 3 gives 25.
			return tankProperty[roleI].baseAttack + tankProperty[roleI].attackWithLevel * lv;
		}
		else if (roleType == RoleType.T_Plane)
		{
			return planeProperty[roleI].baseAttack + planeProperty[roleI].attackWithLevel * lv;
		}
		// Any role type other than tank or plane gives 0.
		return 0;
	}


	//返回战力值
	public int getRoleFight(RoleType roleType,int roleI,int lv)
	{
		if (roleType == RoleType.T_Tank)
		{
            int tempHp = Data.self.PlayerPropertys[roleI].BaseHp + Data.self.PlayerPropertys[roleI].HpAddWithLevel * lv;
			// The result is truncated: attack 25 × 2 + HP 160 × 0.5 gives 130.
			return (int)(getRoleAttack(roleType, roleI, lv) * tankProperty[roleI].fightMulitpleWithAttack + tempHp * tankProperty[roleI].fightMulitpleWithHp);
		}
		else if (roleType == RoleType.T_Plane)
		{
			int tempHp = Data.self.FollowCPropertys[roleI].BaseHp + Data.self.FollowCPropertys[roleI].HpAddWithLevel * lv;
			return (int)(getRoleAttack(roleType, roleI, lv) * planeProperty[roleI].fightMulitpleWithAttack + tempHp * planeProperty[roleI].fightMulitpleWithHp);
		}
		return 0;
	}


	public CostDatas getRepairCost(int percent)
	{
		// Full health costs nothing and returns null.
		if (percent == 100)
		{
			return null;
		}
		CostDatas costData = new CostDatas();
		// Returns the first entry whose repairPercent is below percent, so the order of entries
		// matters. With thresholds 80, 50 and 0 and percent 60, the 80 check fails and the 50
		// check matches. With percent 0 the first check that fails returns the last entry.
		for (int i=0;i<repairCost.Length;i++)
		{
			if (percent > repairCost[i].repairPercent)
			{
				costData.costType = repairCost[i].costType;
				costData.costNum = repairCost[i].costNum;
				return costData;
			}
			else if (percent == 0)
			{
				costData.costType = repairCost[repairCost.Length-1].costType;
				costData.costNum = repairCost[repairCost.Length-1].costNum;
				return costData;
			}
		}
		return null;
	}
}


//失血和价格
[System.Serializable]
public class RepairCostData
{
	/// <summary>
	/// Threshold that getRepairCost compares against the input percent.
	/// </summary>
	public int repairPercent;
	public Constant.T_IitemType costType;	//价格类型
	public int costNum;
}
