/*
 * Holds scene-assigned sprites, names and per-chapter role push settings behind a static self
 * reference set in Start, along with UI scale factors against a 960x540 layout. getItemImg maps an
 * item type, given as enum or as an int, to a slot in gameObjImgs, and getObjStr maps it to
 * display text. GetPushRole returns the role index to promote for a chapter, or -1. GameItem and
 * GameItemData are serializable item and count pairs.
 */
using UnityEngine;
using System;

/// <summary>
/// 基础常量--成功物品碎片,名称等内容
/// </summary>
public class Constant : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so static calls made before this component's Start find it null.
    /// </summary>
    public static Constant self;
    /// <summary>
    /// 游戏基础物品
    /// </summary>
    public Sprite[] gameObjImgs;
    /// <summary>
    /// 坦克,飞机名称
    /// </summary>
    public string[] tankNamesStr;
    public string[] planeNamesStr;
    /// <summary>
    /// 坦克,飞机名称图片
    /// </summary>
    public Sprite[] tankNamesImg;
    public Sprite[] planeNamesImg;
    /// <summary>
    /// 坦克,飞机评级图
    /// </summary>
    public Sprite[] starLvImg;
    /// <summary>
    /// 坦克飞机碎片图片
    /// </summary>
    public Sprite[] tankDebrisImg;
    public Sprite[] planeDebrisImg;
    /// <summary>
    /// 卡片图片
    /// </summary>
    public Sprite[] propCardImg;
    /// <summary>
    /// 游戏物品种类
    /// </summary>
    public enum T_IitemType
    {
        Coins,
        Diamonds,
        RMB,
        Enargy,
        Debris_Role1_3_TTC,
        Debris_Role1_4_ZDC,
        Debris_Role2_3_ZCJ,
        Debris_Role2_4_WLJ,
        小红花
    }
    /// <summary>
    /// 坦克编号(tankNamesStr 的下标)
    /// </summary>
    public enum _TankParm
    {
        banshee = 2,
    }
    [NonSerialized]
    public float uiScaleX;
    [NonSerialized]
    public float uiScaleY;

    //初始化
    void Start()
    {
        self = this;
        // Ratio of the 960x540 layout to the real screen; on a 1920x1080 screen both factors are
        // 0.5.
        uiScaleX = 960f / Screen.width;
        uiScaleY = 540f / Screen.height;
    }
    /// <summary>
    /// 获得图标图片
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static Sprite getItemImg(T_IitemType type)
    {
        // Slots used: Diamonds 0, Coins 1, Enargy 2, Role1 debris 3 and 4, Role2 debris 5 and 6,
        // 小红花 7. RMB and any other value fall back to slot 0.
        switch (type)
        {
            case T_IitemType.Coins:
                return self.gameObjImgs[1];
            case T_IitemType.Diamonds:
                return self.gameObjImgs[0];
            case T_IitemType.Enargy:
                return self.gameObjImgs[2];
            case T_IitemType.Debris_Role2_3_ZCJ:
                return self.gameObjImgs[5];
            case T_IitemType.Debris_Role2_4_WLJ:
                return self.gameObjImgs[6];
            case T_IitemType.Debris_Role1_3_TTC:
                return self.gameObjImgs[3];
            case T_IitemType.Debris_Role1_4_ZDC:
                return self.gameObjImgs[4];
            case T_IitemType.小红花:
                return self.gameObjImgs[7];
        }
        return self.gameObjImgs[0];
    }
    public static Sprite getItemImg(int type)
    {
        // Int keys reach the same slots as the enum overload, e.g. 2 gives slot 1 as Coins does
        // and 140 gives slot 7 as 小红花 does; any other int gives slot 0.
        switch (type)
        {
            case 2:
                return self.gameObjImgs[1];
            case 1:
                return self.gameObjImgs[0];
            case 33:
                return self.gameObjImgs[2];
            case 88:
                return self.gameObjImgs[5];
            case 89:
                return self.gameObjImgs[6];
            case 86:
                return self.gameObjImgs[3];
            case 87:
                return self.gameObjImgs[4];
            case 140:
                return self.gameObjImgs[7];
        }
        return self.gameObjImgs[0];
    }
    /// <summary>
    /// 获得类型详情
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string getObjStr(T_IitemType type)
    {
        // 小红花 has no case here and, like any unmatched type, returns the Coins text.
        switch (type)
        {
            case T_IitemType.Coins:
                return "金币";
            case T_IitemType.Diamonds:
                return "钻石";
            case T_IitemType.Enargy:
                return "体力";
            case T_IitemType.RMB:
                return "元";
            case T_IitemType.Debris_Role1_3_TTC:
                return "推土机熊大碎片";
            case T_IitemType.Debris_Role1_4_ZDC:
                return "战车熊大碎片";
            case T_IitemType.Debris_Role2_3_ZCJ:
                return "侦察机熊二碎片";
            case T_IitemType.Debris_Role2_4_WLJ:
                return "未来熊二碎片";
        }
        return "金币";
    }

    /// <summary>
    /// One push rule: when both chapterI and roleType match, roleI is the role to return.
    /// </summary>
    [Serializable]
    public class PushRole
    {
        public int chapterI;
        public RoleType roleType;
        public int roleI;
    }
    public PushRole[] pushRole;
    /// <summary>
    /// Returns -1 whenever AldeniaManager.bePopRole is off or no entry matches; with several
    /// matching entries, the first in array order wins.
    /// </summary>
    public int GetPushRole(RoleType roleType, int chapterI)
    {
        if (!AldeniaManager.self.bePopRole)
        {
            return -1;
        }

        for (int i = 0; i < pushRole.Length; i++)
        {
            if (chapterI == pushRole[i].chapterI &&
                roleType == pushRole[i].roleType)
            {
                return pushRole[i].roleI;
            }
        }

        return -1;
    }
}

[Serializable]
public class GameItem
{
    public Constant.T_IitemType itemType;
    public int itemNum;
}

[Serializable]
public class GameItemData
{
    public LogmentItemEnum itemEnum;
    public int itemNum;
}
