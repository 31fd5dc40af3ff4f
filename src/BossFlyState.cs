using UnityEngine;

[System.Serializable]
public enum BossFlyState{
    /// <summary>
    /// Numbering starts at 1 and continues implicitly, so append new states only at the end.
    /// </summary>
    T_LandIdle = 1, //机械老鹰地面待机
    T_LandTransform,//机械老鹰地面变形
    T_LandMove,     //机械老鹰地面移动
    T_Provocation,  //蓝皮羊挑衅
    T_LandGas,      //机械老鹰地面喷气
    T_LandSky,      //机械老鹰地面起飞
    T_SkyIdle,      //机械老鹰空中待机
    T_SkyGas,       //机械老鹰空中喷气
    T_Escape,       //机械老鹰慌张逃跑
    T_SkyMove,      //机械老鹰空中移动(可以做随机移动)
    T_Attack1,      //机械老鹰攻击动作1(炮弹)
    T_Attack2,      //机械老鹰攻击动作2(机槍)
    T_Happy1,       //机械老鹰高兴1
    T_Happy2,       //机械老鹰高兴2
    T_Hurt,         //机械老鹰受创
    T_Dead,
    T_FlyMoveIn,      //机械老鹰入场移动
    T_DeadReady,    //机械老鹰准备死亡
}
