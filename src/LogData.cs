/*
 * Holds one item transaction record: the item type, the item bought, the amount and kind of
 * currency spent, and the item consumed. Get only forwards its arguments to the constructor and
 * returns a fresh instance.
 */
using UnityEngine;

public class LogData{

    /// <summary>
    /// The constructor always overwrites this initial 0.
    /// </summary>
    public int forItemId=0;
    public int costNum;
    public int useItemId;
    public ItemTypeEnum  itemTypeEnum;
    public CostTypeEnum costTypeNum;
    public LogData(ItemTypeEnum itemTypeEnum,int forItemId, int costNum, CostTypeEnum costTypeNum, int useItemId)
    {
        this.itemTypeEnum = itemTypeEnum;
        this.forItemId = forItemId;
        this.costNum = costNum;
        this.costTypeNum = costTypeNum;
        this.useItemId = useItemId;
    }

    /// <summary>
    /// 道具类型
    /// </summary>
    /// <param name="itemTypeEnum">道具id类型</param>
    /// <param name="forItemId">购买道具ID</param>
    /// <param name="costNum">消耗货币数量</param>
    /// <param name="costTypeNum">货币类型</param>
    /// <param name="useItemId">消耗道具ID</param>
    public static LogData Get(ItemTypeEnum itemTypeEnum, int forItemId, int costNum, CostTypeEnum costTypeNum, int useItemId )
    {
        LogData tmpData = new LogData(itemTypeEnum,forItemId,costNum,costTypeNum,useItemId);
        return tmpData;
    }
}
