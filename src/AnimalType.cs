using UnityEngine;

/// <summary>
/// Implicit values from All 0 to SpiderFollow 9; Unity stores enum fields by number, so append
/// only.
/// </summary>
public enum AnimalType{
	All,							// 不区分地面和天空
	LandSpecial,					//地面追踪
	LandNormal,						//地面正常
	SkyNormal,						//空中继承正常Move or走
	SkySpecial,						//空中追踪
    LandBoom,                       //地面自爆
    LandFar,                        //地面远距攻击
    LandThrowBullet,                //地面投掷炸弹（带预警）
    LandHide,                       //地面隐藏
    SpiderFollow,                   //吊着蜘蛛传送带追踪
}
