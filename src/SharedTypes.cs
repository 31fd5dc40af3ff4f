using UnityEngine;

[System.Serializable]
public enum LogmentItemEnum
{
    Item_Diamond = 1,//500钻石
    Item_Coins = 2,//1000金币
    Item_Vip1 = 3,//￥6包月
    Item_Vip2 = 4,//￥12终身
    Item_GiftCJHT = 5,//￥30炒鸡欢天礼包
    Item_GiftWDBS = 6,//￥30我的碧霜
    Item_GiftQGLW = 9,//￥6黄金荣耀降临礼包
    Item_GiftYW = 10,//￥0.01新手引导CA5金币钻石礼包1000金币500钻石
    Item_Tank1 = 11,//解锁坦克1（￥2）
    Item_Tank2 = 12,//解锁坦克2（￥4）
    Item_Tank3 = 13,//解锁坦克3（￥20）
    Item_Tank4 = 14,//解锁坦克4（￥12）
    Item_Tank5 = 15,//解锁坦克5（￥30）
    Item_Plane1 = 16,//解锁飞机1（￥4）
    Item_Plane2 = 17,//解锁飞机2（￥6）
    Item_Plane3 = 18,//解锁飞机3（￥20）
    Item_Plane4 = 19,//解锁飞机4（￥12）
    Item_Plane5 = 20,//解锁飞机5（￥30）
    Item_MaxLevel = 21,//￥3最大等级卡
    Item_Coins30000 = 22,//￥30 30000金币
    Item_Coins80000 = 23,//￥68 80000金币
    Item_Diamond20 = 24,//￥6 20钻石
    Item_Diamond80 = 25,//￥18 80钻石
    Item_Diamond180 = 26,//￥30 180钻石
    Item_Diamond360 = 27,//￥68 360钻石
    Item_GiftYSQ = 28,//￥20原始区稀有礼包
    Item_Lucky1 = 29,//幸运大转盘钥匙1
    Item_Lucky2 = 30,//幸运大转盘钥匙2
    Item_Repair = 31,//失败界面鼓励赠送翻修卡
    Item_Relive = 32,//失败界面鼓励赠送复活卡
    Item_Heart = 33,//失败界面鼓励赠送一颗心
    Item_Coins6000 = 34,//￥6 6000金币
    Item_Coins18000 = 35,//￥18 18000金币
    Item_Coins150000 = 36,//￥98 150000金币

    /// <summary>
    /// The Relive, Repair, MaxLv and UpLv blocks each run tanks 1-5 then planes 1-5 in consecutive
    /// order, so an item can be reached as block start plus index; Tank6, Tank7 and Plane6 sit
    /// outside these blocks with their own values.
    /// </summary>
    Item_Tank1_Relive = 37,//碰撞界面选择装备复活卡1
    Item_Tank2_Relive = 38,//碰撞界面选择装备复活卡2
    Item_Tank3_Relive = 39,//碰撞界面选择装备复活卡3
    Item_Tank4_Relive = 40,//碰撞界面选择装备复活卡4
    Item_Tank5_Relive = 41,//碰撞界面选择装备复活卡5
    Item_Plane1_Relive = 42,//碰撞界面选择装备复活卡1
    Item_Plane2_Relive = 43,//碰撞界面选择装备复活卡2
    Item_Plane3_Relive = 44,//碰撞界面选择装备复活卡3
    Item_Plane4_Relive = 45,//碰撞界面选择装备复活卡4
    Item_Plane5_Relive = 46,//碰撞界面选择装备复活卡5
    Item_Tank1_Repair = 47,//碰撞界面选择装备翻新卡1
    Item_Tank2_Repair = 48,//碰撞界面选择装备翻新卡2
    Item_Tank3_Repair = 49,//碰撞界面选择装备翻新卡3
    Item_Tank4_Repair = 50,//碰撞界面选择装备翻新卡4
    Item_Tank5_Repair = 51,//碰撞界面选择装备翻新卡5
    Item_Plane1_Repair = 52,//碰撞界面选择装备翻新卡1
    Item_Plane2_Repair = 53,//碰撞界面选择装备翻新卡2
    Item_Plane3_Repair = 54,//碰撞界面选择装备翻新卡3
    Item_Plane4_Repair = 55,//碰撞界面选择装备翻新卡4
    Item_Plane5_Repair = 56,//碰撞界面选择装备翻新卡5
    Item_Tank1_MaxLv = 57,//碰撞界面选择装备最大等级卡1
    Item_Tank2_MaxLv = 58,//碰撞界面选择装备最大等级卡2
    Item_Tank3_MaxLv = 59,//碰撞界面选择装备最大等级卡3
    Item_Tank4_MaxLv = 60,//碰撞界面选择装备最大等级卡4
    Item_Tank5_MaxLv = 61,//碰撞界面选择装备最大等级卡5
    Item_Plane1_MaxLv = 62,//碰撞界面选择装备最大等级卡1
    Item_Plane2_MaxLv = 63,//碰撞界面选择装备最大等级卡2
    Item_Plane3_MaxLv = 64,//碰撞界面选择装备最大等级卡3
    Item_Plane4_MaxLv = 65,//碰撞界面选择装备最大等级卡4
    Item_Plane5_MaxLv = 66,//碰撞界面选择装备最大等级卡5
    Item_Tank1_UpLv = 67,//碰撞界面选择装备升级卡1
    Item_Tank2_UpLv = 68,//碰撞界面选择装备升级卡2
    Item_Tank3_UpLv = 69,//碰撞界面选择装备升级卡3
    Item_Tank4_UpLv = 70,//碰撞界面选择装备升级卡4
    Item_Tank5_UpLv = 71,//碰撞界面选择装备升级卡5
    Item_Plane1_UpLv = 72,//碰撞界面选择装备升级卡1
    Item_Plane2_UpLv = 73,//碰撞界面选择装备升级卡2
    Item_Plane3_UpLv = 74,//碰撞界面选择装备升级卡3
    Item_Plane4_UpLv = 75,//碰撞界面选择装备升级卡4
    Item_Plane5_UpLv = 76,//碰撞界面选择装备升级卡5
    Item_Month = 77,//月卡功能
    Item_Tank6 = 78,//Tank6
    Item_Tank6_Relive = 79,//Tank6复活卡赠送
    Item_Tank6_Repair = 80,//Tank6翻新卡赠送
    Item_Tank6_MaxLv = 81,//Tank6满级卡赠送
    Item_Tank6_UpLv = 82,//Tank6升级卡赠送
    Item_Vip3 = 83,//VIP3
    Item_Lottery = 84,//抽奖机会解锁
    Item_Pay001 = 85,//充值扶持礼包
    Item_SP_RoleT_3 = 86,//珊瑚
    Item_SP_RoleT_4 = 87,//蛇
    Item_SP_RoleP_3 = 88,//小东机
    Item_SP_RoleP_4 = 89,//小东机
    /// <summary>
    /// Values 100-104 are the level-clear reward cards, kept apart from the purchasable and gifted
    /// items below 90.
    /// </summary>
    Item_Card_Repair_RoleT = 100,//通关奖励道具 坦克修复卡
    Item_Card_Repair_RoleP = 101,//通关奖励道具 飞机修复卡
    Item_Card_Cion = 102,//通关奖励道具 金币
    Item_Card_Shield = 103,//通关奖励道具 护盾卡
    Item_Card_Time = 104,//通关奖励道具 30秒卡
    Item_SupplyRepair = 110,//无尽结算界面补满血
    Item_Tank7 = 120,//Tank7
    Item_Tank7_Relive = 121,//Tank7复活卡赠送
    Item_Tank7_Repair = 122,//Tank7翻新卡赠送
    Item_Tank7_MaxLv = 123,//Tank7满级卡赠送
    Item_Tank7_UpLv = 124,//Tank7升级卡赠送
    Item_Plane6 = 130,//Plane6
    Item_Plane6_Relive = 131,//Plane6复活卡赠送
    Item_Plane6_Repair = 132,//Plane6翻新卡赠送
    Item_Plane6_MaxLv = 133,//Plane6满级卡赠送
    Item_Plane6_UpLv = 134,//Plane6升级卡赠送
    Item_Prop_Flower = 140,//小红花
    Item_Gift_SpecialGold = 141,//特殊充值金币礼包
}

[System.Serializable]
public enum LogmentPathEnum
{
    /// <summary>
    /// NONE = 0 is the default value of an unset field of this type.
    /// </summary>
    NONE = 0,//无
    Path_MainMenu = 1,//主菜单界面
    Path_SelectTank = 2,//选择章节界面-坦克
    Path_SelectPlane = 3,//选择章节界面-飞机
    Path_SelectChapter = 4,//选择关卡界面
    Path_TankUpdate = 5,//坦克制造界面
    Path_PlaneUpdate = 6,//飞机建设界面
    Path_GamePanel = 7,//游戏界面-坦克可发射界面
    Path_ChapteLogal = 8,//关卡界面
    Path_Update = 9,//军备升级界面
    Path_Vip = 10,//VIP界面
    Path_Shop = 11,//商城界面
    Path_Lucky = 12,//幸运大转盘界面
    Path_LuckyGet = 13,//幸运大转盘奖励界面
    Path_BuyEnergy = 14,//购买体力
    Path_Success = 15,//成功界面
    Path_Fail = 16,//失败界面
    Path_GameRelive = 17,//碰撞界面
    Path_RepairTip = 18,//翻新提示界面
    Path_Repair = 19,//翻新界面
    Path_SevenLogin = 20,//七日登陆界面
    Path_BuyRole = 21,//不能购买坦克/飞机装备界面
    Path_Vip1 = 22,//VIP1界面
    Path_Vip2 = 23,//VIP2界面
    Path_CJHT = 24,//炒鸡欢天礼包
    Path_WDXR = 25,//我的碧霜
    Path_QGLW = 26,//黄金荣耀降临礼包
    Path_TryRole = 27,//试用装备
    Path_YSQ = 28,//原始区稀有礼包
    Path_Vip3 = 29,//Vip3页面
    Path_Vip3_CZ = 30,//Vip3首充页面
    Path_Month = 31,//开通月卡页面
    Path_Lottery = 32,//功能对象抽奖页面
    Path_NewYear = 33,//新春活动页面
    Path_EndLessGoal = 34,//无尽关卡目标介绍阶段
    Path_EndLessSettle = 35,//无尽关卡结算阶段
    Path_EndLessSupply = 36,//无尽关卡补给阶段
    小红花兑换界面 = 37,
    黄金荣耀降临礼包 = 38,
    熊二支援礼包001 = 39,
    激活礼包 = 40,
}

[System.Serializable]
public enum NomalEnemyEnum
{
    /// <summary>
    /// Starts at 0 with no gaps, so the values can double as array indexes.
    /// </summary>
    E_Apple = 0,//苹果
    E_Banana = 1,//香蕉
    E_Fish = 2,//鱼
    E_Coke = 3,//可乐
    E_Shoes = 4,//鞋子
    E_Watermelon = 5,//西瓜
}

public enum ObjectEnum
{
    OBJ_Player = 0,//玩家
    OBJ_Enemy = 1,//敌人
    OBJ_Goods = 2,//物资
}

public enum PageEnum
{
    Page_Change = 1,//界面跳转
    Page_Btn = 2,//按钮操作
}

[System.Serializable]
public enum PathEnum
{
    Path_Line = 0,//直线
    Path_Curve = 1,//曲线
}

[System.Serializable]
public enum PathState
{
    ST_Stop = 0,//停止
    ST_Reset = 1,//重置
    ST_ASpeed = 2,//匀速
    ST_Once = 3,//正序，运行一次后结束
    ST_Loop = 4,//循环模式
}

public enum PaymentEnum
{
    SDKId_VIP1 = 1,//vip1
    SDKId_VIP2 = 2,//vip2
    SDKId_Gift_CJHT_30 = 3,//炒鸡欢天礼包
    SDKId_Gift_WDBS_30 = 4,//我的碧霜
    SDKId_Gift_QGLW_01 = 5,//参加吧兵乓球 礼包1
    SDKId_Tank4 = 6,//解锁坦克4
    SDKId_Tank5 = 7,//解锁坦克5
    SDKId_Plane4 = 8,//解锁飞机4
    SDKId_Plane5 = 9,//解锁飞机5
    SDKId_MaxLevel = 10,//一键满级
    SDKId_Coin_6 = 11,//6000金币
    SDKId_Diamond_6 = 12,//80钻石
    SDKId_Diamond_12 = 13,//180钻石
    SDKId_Diamond_20 = 14,//360钻石
    SDKId_Gift_YSQ_20 = 15,//原始区稀有
    SDKId_Tank3 = 16,//解锁坦克3
    SDKId_Diamond_2 = 17,//20钻石
    SDKId_Coin_18 = 18,//18000金币
    SDKId_Tank6 = 19,//解锁坦克6
    SDKId_VIP3 = 20,//终生会员
    SDKID_Pay001 = 21,//充值扶持礼包
    SDKId_Tank7 = 22,//解锁坦克7
    SDKId_Plane6 = 23,//解锁飞机6

    /// <summary>
    /// This product is kept apart from the numbered range and, per its comment, does not go through
    /// the same upload path as the others.
    /// </summary>
    SDKId_Month = 100,//月卡，无需要通过amle上传
}

public enum PlayerSkillType
{
    Stun,//眩晕
    Attack,//攻击加成
    Defense,//防御减伤
}

public enum RoleType
{
    T_Tank = 0,//坦克
    T_Plane = 1,//飞机
}

internal enum RotateState
{
    None = 0, //原地
    Reset,    //归位 
    Accelerate,//加速
    UniformSpeed, //匀速转动
    SlowDown, //减速
    ReductionSpeed, //减速至0
    Adjust, //调整
    End,  //结束
}

public enum ShakeType
{
    shakeType1,//ShakeType1 - 伤害类
    shakeType2,//ShakeType2 - 火焰类
    shakeType3,//ShakeType3 - 爆炸类
}

public enum ShowTipsType
{
    T_RoleUpLv = 0,//角色升级
}

[System.Serializable]
public enum SpecialEnemyEnum
{
    Nomal = 0,//普通
    Speical = 1,//精英
    Boss = 2,//BOSS
}

//星星通过条件
public enum StarsConditionEnum
{
    Stars_LevelTarget = 0,//通关 - 不定时间
    Stars_Limint = 1,//通关条件 - 指定时间内
}

public enum StationType
{
    Type1 = 0,//装备界面
    Type2 = 1,//购买物资界面
    Type3 = 2,//不能购买坦克装备界面
    Type4 = 3,//不能购买飞机装备界面
}

[System.Serializable]
public enum StopTimeType
{
    Stop_None = 0,//立刻执行
    Stop_Time = 1,//等待时间执行
    Stop_AniTime = 2,//等待动画时间执行，需要动画编辑器
}

public enum TeachDialogEnum
{
    Dialog_Null = 0,//无对白
    Dialog_Nomal_Da = 1,//大猩猩普通教学
    Dialog_Role1 = 2,//角色1教学
    Dialog_Role2 = 3,//角色2教学
    Dialog_Nomal_Er = 4,//小狼普通教学
}

public enum TeachEnum
{
    Teach_Null = 0,//无手指
    /// <summary>
    /// Comments in the form "1-2" name the chapter and level at which the step appears.
    /// </summary>
    Teach_Move = 1,//1-2
    Teach_Attack = 2,//2-1
    Teach_Word1 = 3,//对话
    Teach_Tank1_Skill = 4,//3，坦克1技能，二级连续
    Teach_YSQ = 5,//12-5，原始区稀有礼包点击
    Teach_Dead_UP = 6,//2-12，阵亡后升级
    Teach_FreeUp = 7,//2-12，免升级卡
    Teach_SaveAnimal1 = 8,//3-8
    Teach_SaveAnimal2 = 9,//4-8
    Teach_TryRole1 = 10,//5-5，试用坦克
    Teach_TryRole2 = 11,//6-4，试用飞机
    Teach_UpLV_Back = 13,//7-3，士兵返回升级
    Teach_Relive_Free = 14,//碰撞界面赠送复活卡
    Teach_FlyModelSkill = 15,//飞机模式——技能引导
    Teach_FlyModelMove = 16,//飞机模式——移动引导
    Teach_FlyMoveWord = 17,//飞机模式——移动警告
    Teach_EndLess = 18,//无尽关卡教学步骤
}

public enum TeachFingerDic
{
    F_LeftDown = 0,//左下
    F_RightDown = 1,//右下
    F_LeftUp = 2,//左上
    F_RightUp = 3,//右上
}

public enum TeachLimit
{
    Click_Btn,//点击按钮后继续
    Click_Scene,//点击界面后继续
    Limit_Time,//指定时间后继续
}

[System.Serializable]
public enum ThrowState
{
    ThrowNull = 0,//空闲状态-无事件
    ThrowStart1 = 1,//开始发射1
    ThrowLeft = 2,//向左
    ThrowRight = 3,//向右
    ThrowIdle = 4,//空闲状态-点击事件结束（发射ing）
    ThrowStart2 = 5,//开始发射2
    ThrowBack = 6,//面向摄像机
    ThrowEnd = 7,//结束
}

/// <summary>
/// Every UI panel implements this interface, so panels can be opened, closed and sent back without
/// knowing their concrete type.
/// </summary>
public interface UiInterface
{
    /// <summary>
    /// The arguments are untyped, so each panel must check the count and cast them itself; passing
    /// none must be allowed, since params can be empty.
    /// </summary>
    void OpenPanel(params object[] objs);//打开界面

    void ExitPanel();//关闭界面

    /// <summary>
    /// Receives the clicked GameObject, so one handler serves all of a panel's buttons and tells
    /// them apart by the object.
    /// </summary>
    void OnButtonClick(GameObject obj);

    void BtnBack();
}

public enum VersionType
{
    Nomal = 0,//正版游戏
    JiZhan = 1,//积站版
    XuanDou = 2,//旋斗版本
}

public enum VipEnum
{
    VIP1 = 0,//vip1
    VIP2 = 1,//vip2
}

public delegate void OnEndCallback();

[System.Serializable]
public enum MoveType
{
    MoveToLeftOrRight = 0,
    Vertical = 1,
}

[System.Serializable]
public enum eOrientationMode
{
    NODE = 0,
    TANGENT = 1
};

[System.Serializable]
public enum eEndPointsMode
{
    AUTO = 0,
    EXPLICIT = 1,
    AUTOCLOSED = 2
};

[System.Serializable]
public enum eWrapMode
{
    ONCE = 0,
    LOOP = 1
}

public enum weatherType
{
    Null = 0,
    Snow = 1,
    Rain = 2,
    Leaf = 3
}

/// <summary>
/// Receives the PathPointItem involved, so a handler can tell which point on the path raised the
/// call.
/// </summary>
public delegate void OnPointCallback(PathPointItem pointI);
