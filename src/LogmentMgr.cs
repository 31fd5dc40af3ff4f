/*
 * Log record classes that capture game state when constructed, from Data.self, EndLessModeMgr,
 * PaymentData and LogmentMgr. The chapter value is the negative wave number in endless mode,
 * otherwise the 1-based selected chapter. ConsumeLog and ChargeLog use -9999 first when the game
 * panel is not active, a check DeathLog omits. Item details are packed into six
 * underscore-separated fields.
 */
using UnityEngine;
using MiniJSON;


/// <summary>
/// 角色等置消费日志
/// </summary>
public class ConsumeLog
{
    public int itemID;
    public int capterLevel;
    public int capterMaxLevel;
    public int ConsumeCardNum;
    public int consumeDiamond;
    public string consumeItem;


    /// <summary>
    /// Takes the item id from the enum. The rank is the current player's level for a T_Tank role,
    /// otherwise the current follower's level; with no role, the player's level is used.
    /// </summary>
    public ConsumeLog(LogmentItemEnum ItemId, CostTypeEnum consumeCardNum, int ConsumeNum, ItemTypeEnum ConsumeType, int ConsumeItemLevel)
    {
        itemID = (int)ItemId;
        if (!GamePanel.bePanelActive())
        {
            capterLevel = -9999;
        }
        else if (Data.self.endlessMode)
        {
            // Negated so a wave stays apart from chapter numbers; for example wave 12 gives -12.
            capterLevel = -EndLessModeMgr.Instance.waveNum;
        }
        else
        {
            capterLevel = Data.self.selectChapterI + 1;
        }
        // Derived as savePassChapterI + 2; for example 3 gives 5.
        capterMaxLevel = Data.self.savePassChapterI + 2;
        ConsumeCardNum = (int)consumeCardNum;
        consumeDiamond = ConsumeNum;

        Role role = LogmentMgr.self.GetLogmentItemRole(ItemId);

        if (role != null)
        {
            int rank = role.roleType == RoleType.T_Tank ? Data.self._savePlayers[Data.self.curPlayerI].level : Data.self._saveFollowC[Data.self.curFollowCI].level;
            // Format type_item_level_0_rank_1; for example type 2, item 100, level 3 and rank 4
            // give "2_100_3_0_4_1".
            consumeItem = (int)ConsumeType + "_" + (int)ItemId + "_" + ConsumeItemLevel + "_" + 0 + "_" + rank + "_1";
        }
        else
        {
            consumeItem = (int)ConsumeType + "_" + (int)ItemId + "_" + ConsumeItemLevel + "_" + 0 + "_" + Data.self._savePlayers[Data.self.curPlayerI].level + "_1";
        }
    }
    /// <summary>
    /// Same as the first overload, but the level field is fixed at 1.
    /// </summary>
    public ConsumeLog(int ItemId, CostTypeEnum consumeCardNum, int ConsumeNum, ItemTypeEnum ConsumeType)
    {
        itemID = ItemId;
        if (!GamePanel.bePanelActive())
        {
            capterLevel = -9999;
        }
        else if (Data.self.endlessMode)
        {
            capterLevel = -EndLessModeMgr.Instance.waveNum;
        }
        else
        {
            capterLevel = Data.self.selectChapterI + 1;
        }
        capterMaxLevel = Data.self.savePassChapterI + 2;
        ConsumeCardNum = (int)consumeCardNum;
        consumeDiamond = ConsumeNum;

        Role role = LogmentMgr.self.GetLogmentItemRole(ItemId);
        if (role != null)
        {
            int rank = role.roleType == RoleType.T_Tank ? Data.self._savePlayers[Data.self.curPlayerI].level : Data.self._saveFollowC[Data.self.curFollowCI].level;
            consumeItem = (int)ConsumeType + "_" + ItemId + "_" + 1 + "_" + 0 + "_" + rank + "_1";
        }
        else
        {
            consumeItem = (int)ConsumeType + "_" + ItemId + "_" + 1 + "_" + 0 + "_" + Data.self._savePlayers[Data.self.curPlayerI].level + "_1";
        }
    }

    /// <summary>
    /// useItemId fills the item field of consumeItem, while itemID still records ItemId.
    /// </summary>
    public ConsumeLog(int ItemId, CostTypeEnum consumeCardNum, int ConsumeNum, ItemTypeEnum ConsumeType, int useItemId)
    {
        itemID = ItemId;
        if (!GamePanel.bePanelActive())
        {
            capterLevel = -9999;
        }
        else if (Data.self.endlessMode)
        {
            capterLevel = -EndLessModeMgr.Instance.waveNum;
        }
        else
        {
            capterLevel = Data.self.selectChapterI + 1;
        }
        capterMaxLevel = Data.self.savePassChapterI + 2;
        ConsumeCardNum = (int)consumeCardNum;
        consumeDiamond = ConsumeNum;

        Role role = LogmentMgr.self.GetLogmentItemRole(ItemId);
        if (role != null)
        {
            int rank = role.roleType == RoleType.T_Tank ? Data.self._savePlayers[Data.self.curPlayerI].level : Data.self._saveFollowC[Data.self.curFollowCI].level;
            consumeItem = (int)ConsumeType + "_" + useItemId + "_" + 1 + "_" + 0 + "_" + rank + "_1";
        }
        else
        {
            consumeItem = (int)ConsumeType + "_" + useItemId + "_" + 1 + "_" + 0 + "_" + Data.self._savePlayers[Data.self.curPlayerI].level + "_1";
        }
    }
}

/// <summary>
/// 充值日志
/// </summary>
public class ChargeLog
{
    public float chargeCnt;
    public int sdkId;
    public int capterLevel;
    public int capterMaxLevel;
    public string consumeItem;

    public ChargeLog(int SdkId, int level)
    {
        // The price is taken from PaymentData.self.DicData by SdkId, so the id must have an entry
        // there.
        chargeCnt = PaymentData.self.DicData[SdkId].Price;
        sdkId = SdkId;
        if (!GamePanel.bePanelActive())
        {
            capterLevel = -9999;
        }
        else if (Data.self.endlessMode)
        {
            capterLevel = -EndLessModeMgr.Instance.waveNum;
        }
        else
        {
            capterLevel = Data.self.selectChapterI + 1;
        }
        capterMaxLevel = Data.self.savePassChapterI + 2;
        // For these ids, the level and player-level fields are both fixed at 1 and the level
        // argument is ignored.
        if (SdkId == 8 || SdkId == 9 || SdkId == 6 || SdkId == 7 || SdkId == 16 || SdkId == 19)
        {
            consumeItem = "1_" + PaymentData.self.DicData[SdkId].itemID + "_" + 1 + "_" + 0 + "_" + 1 + "_1";
        }
        else
        {
            consumeItem = "1_" + PaymentData.self.DicData[SdkId].itemID + "_" + level + "_" + 0 + "_" + Data.self._savePlayers[Data.self.curPlayerI].level + "_1";
        }
    }

    public ChargeLog(int SdkId, int level, LogmentItemEnum itemenum)
    {
        chargeCnt = PaymentData.self.DicData[SdkId].Price;
        sdkId = SdkId;
        if (!GamePanel.bePanelActive())
        {
            capterLevel = -9999;
        }
        else if (Data.self.endlessMode)
        {
            capterLevel = -EndLessModeMgr.Instance.waveNum;
        }
        else
        {
            capterLevel = Data.self.selectChapterI + 1;
        }
        capterMaxLevel = Data.self.savePassChapterI + 2;
        if (SdkId == 10)
        {
            // For id 10, RoleCostData.self.MaxLevel fills the fifth field instead of the player's
            // level.
            consumeItem = "1_" + PaymentData.self.DicData[SdkId].itemID + "_" + level + "_" + (int)itemenum + "_" + RoleCostData.self.MaxLevel + "_1";
        }
        else
        {
            consumeItem = "1_" + PaymentData.self.DicData[SdkId].itemID + "_" + level + "_" + (int)itemenum + "_" + Data.self._savePlayers[Data.self.curPlayerI].level + "_1";
        }
    }
}

public class DeathLog
{
    public int score;
    public int distance;
    public int capterLevel;
    public int reviveCnt;
    public string itemConsume;
    public int diamond;
    public int result;
    public string itemHave;
    public int achieveStar;//本次获得星数
    public int coinGet;
    public int capterTime;//计时（单位s）

    public int hard;
    public string heroProperty;//type_level_army_logicId_k_m_n_x_x
    /// <summary>
    /// distance is always 0, and there is no game-panel check, so the chapter value never becomes
    /// -9999. diamond is saveDiamond cast to int.
    /// </summary>
    public DeathLog(int score, int relivenum, string itemconsume, int result, int stars, int getcoins, int captertime)
    {
        this.score = score;
        this.distance = 0;

        if (Data.self.endlessMode)
        {
            this.capterLevel = -EndLessModeMgr.Instance.waveNum;
        }
        else
        {
            this.capterLevel = Data.self.selectChapterI + 1;
        }

        this.reviveCnt = relivenum;
        this.itemConsume = itemconsume;
        this.diamond = (int)Data.self.saveDiamond;
        this.result = result;
        this.itemHave = Data.self.GetPlayerHasItems(false);
        this.achieveStar = stars;
        this.coinGet = getcoins;
        this.capterTime = captertime;

        // Only the role type and player level vary; the remaining seven fields are fixed.
        heroProperty = (int)LogmentMgr.self.GetRoleEnumType(RoleType.T_Tank, Data.self.curPlayerI, LogmentMgr.RoleLogmentType.Buy) + "_" +
            Data.self._savePlayers[Data.self.curPlayerI].level + "_" + "0_0_0_0_0_0_1";
    }
}
