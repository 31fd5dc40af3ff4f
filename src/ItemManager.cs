/*
 * Loads the item table from an XML TextAsset under Resources/AllDatas and keeps each item's count
 * and level in PlayerPrefs under the keys "Item<id>_Count" and "Item<id>_Level". Awake publishes
 * the static GetInstance, parses the XML, then reads saved values; parsing must come first so that
 * itemIdList is filled. Every mutating method writes the changed item back to PlayerPrefs at once.
 * The id-based methods other than GetItem index the dictionary directly, so an id absent from the
 * XML throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ItemManager : MonoBehaviour
{

    public static ItemManager GetInstance;

    /// <summary>
    /// Items by itemId; itemIdList keeps the XML order used by the load, save and clear loops.
    /// </summary>
    Dictionary<int, Item> ItemDataList = new Dictionary<int, Item>();

    List<int> itemIdList = new List<int>();

    public void Awake()
    {
        GetInstance = this;
        this.ReadXml();

        ReadAllItem();
    }
    void ReadXml()
    {
        itemIdList.Clear();
        ItemDataList.Clear();

        XmlDocument xmldoc = new XmlDocument();
        // A null resolver stops the parser from fetching external resources referenced by the
        // document.
        xmldoc.XmlResolver = null;
        XmlElement root;

        string xmlName = "Items";
        // Builds for the 悠悠村 channel load Items_UUC instead of Items.
        if (InitSet.self.buildChannel == BuildChannnel.悠悠村)
        {
            xmlName = "Items_UUC";
        }

        TextAsset tx = Resources.Load("AllDatas/" + xmlName) as TextAsset;
        xmldoc.LoadXml(tx.text);
        root = xmldoc.DocumentElement;

        XmlNode xn = xmldoc.SelectSingleNode("ArrayOfItem");

        // Each child of ArrayOfItem needs itemId, name, sdkID, price and description elements. A
        // missing one gives a null node, so reading it throws, and a repeated itemId makes Add
        // throw.
        foreach (XmlElement node in xn.ChildNodes)
        {
            Item item = new Item();

            XmlNode id = node.SelectSingleNode("itemId");
            item.itemId = int.Parse(id.InnerText);

            //--物品名称
            XmlNode sName = node.SelectSingleNode("name");
            item.name = sName.InnerText;

            XmlNode sdkID = node.SelectSingleNode("sdkID");
            item.sdkID = int.Parse(sdkID.InnerText);

            XmlNode price = node.SelectSingleNode("price");
            // float.Parse follows the current culture, so the decimal separator in the XML must
            // match it.
            item.Price = float.Parse(price.InnerText);

            //--物品描述
            XmlNode description = node.SelectSingleNode("description");
            item.description = description.InnerText;

            //刷入库
            ItemDataList.Add(item.itemId, item);
            itemIdList.Add(item.itemId);
        }
    }

    /// <summary>
    /// 清除各个道具数据
    /// </summary>
    public void ClearAllData()
    {
        // Resets every item to count 0 and level 1 and saves both values.
        for (int i = 0; i < itemIdList.Count; i++)
        {
            ItemDataList[itemIdList[i]].Count = 0;
            ItemDataList[itemIdList[i]].Level = 1;
            PlayerPrefs.SetInt("Item" + itemIdList[i] + "_Count", ItemDataList[itemIdList[i]].Count);
            PlayerPrefs.SetInt("Item" + itemIdList[i] + "_Level", ItemDataList[itemIdList[i]].Level);
        }
    }
    /// <summary>
    /// 读取各个道具数据
    /// </summary>
    public void ReadAllItem()
    {
        for (int i = 0; i < itemIdList.Count; i++)
        {
            ItemDataList[itemIdList[i]].Count = PlayerPrefs.GetInt("Item" + itemIdList[i] + "_Count", 0);
            // Items never saved read as count 0 and level 0.
            ItemDataList[itemIdList[i]].Level = PlayerPrefs.GetInt("Item" + itemIdList[i] + "_Level", 0);
        }
    }
    /// <summary>
    /// 保存各个道具数据
    /// </summary>
    public void SaveAllItem()
    {
        for (int i = 0; i < itemIdList.Count; i++)
        {
            this.SaveItem(itemIdList[i]);
        }
    }
    public void SaveItem(LogmentItemEnum itemId)
    {
        SaveItem((int)itemId);
    }
    /// <summary>
    /// 保存该道具数据
    /// </summary>
    public void SaveItem(int itemId)
    {
        PlayerPrefs.SetInt("Item" + itemId + "_Count", ItemDataList[itemId].Count);
        PlayerPrefs.SetInt("Item" + itemId + "_Level", ItemDataList[itemId].Level);
    }
    /// <summary>
    /// 读取该道具数据
    /// </summary>
    /// <param name="itemEnum"></param>
    /// <returns></returns>
    public Item GetItem(LogmentItemEnum itemEnum)
    {
        return GetItem((int)itemEnum);
    }
    public Item GetItem(int itemId)
    {
        if (ItemDataList.ContainsKey(itemId))
        {
            return ItemDataList[itemId];
        }

        return null;
    }
    /// <summary>
    /// 添加道具数量
    /// </summary>
    /// <param name="itemEnum"></param>
    /// <param name="count"></param>
    public void AddItem(LogmentItemEnum itemEnum, int count)
    {
        AddItem((int)itemEnum, count);
    }
    public void AddItem(int itemId, int count)
    {
        ItemDataList[itemId].Count += count;
        SaveItem(itemId);
    }
    /// <summary>
    /// 消耗道具数量
    /// </summary>
    /// <param name="itemEnum"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public bool UseItem(LogmentItemEnum itemEnum, int count, LogData logData)
    {
        return UseItem((int)itemEnum, count, logData);
    }
    public bool UseItem(int itemId, int count, LogData logData)
    {
        // Consumes only when enough is held: holding 3, asking for 5 returns false and leaves 3,
        // while asking for 3 leaves 0. A consume log is sent only when logData is given.
        if (count <= ItemDataList[itemId].Count)
        {
            ItemDataList[itemId].Count -= count;
            SaveItem(itemId);
            if (logData != null)
            {
                ConsumeLog cLog = new ConsumeLog(logData.forItemId, logData.costTypeNum, count, logData.itemTypeEnum);
                Logment.self.setConsumeLog(cLog);
            }

            return true;
        }

        return false;
    }
    /// <summary>
    /// 增加道具等级
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="level"></param>
    public void AddItemLevel(int itemId, int level)
    {
        ItemDataList[itemId].Level += level;
        SaveItem(itemId);
    }
    /// <summary>
    /// 增加道具等级
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="level"></param>
    public void AddItemLevelTo(int itemId, int level)
    {
        // Only ever raises the level: at level 4, a call with 2 does nothing and a call with 6
        // sets 6.
        if (level > ItemDataList[itemId].Level)
        {
            ItemDataList[itemId].Level = level;
            SaveItem(itemId);
        }
    }

    public bool BeHasItem(int itemId)
    {
        // True only for a positive count.
        return ItemDataList[itemId].Count > 0 ? true : false;
    }
}
