/*
 * Loads two XML tables from Resources into lists of LogmentData and answers lookups against them.
 * One table names UI paths; the other describes purchasable items with SDK id, count, price and
 * description. LogmentMgr publishes itself through the static self field in Awake and reads both
 * tables there, so other code can reach it only after that Awake has run. It also keeps a stack of
 * UI path values that callers push and pop. It converts in both directions between a role, given
 * as tank or plane plus an index, and the matching item enum value.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
/// <summary>
/// One row from either XML table. Path rows fill only itemId and itemName, leaving sdkID, Price,
/// nums and description at their defaults.
/// </summary>
[Serializable]
public class LogmentData
{
    public int itemId;
    public int sdkID;
    public float Price;
    /// <summary>
    /// Filled from the row's Count element.
    /// </summary>
    public int nums;
    public string itemName;
    public string description;
}
public class LogmentMgr : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each instance's Awake, so it refers to whichever instance woke last; callers
    /// reach the manager only through it.
    /// </summary>
    public static LogmentMgr self;
    /// <summary>
    /// Selects which group of item enum values GetRoleEnumType picks from for a given role.
    /// </summary>
    public enum RoleLogmentType
    {
        Buy = 0,
        Relive,
        Repair,
        MaxLv,
        UpLv,
    }
    /// <summary>
    /// Item rows from the Items or Items_UUC table, searched linearly by itemId in
    /// GetLogmentItemName.
    /// </summary>
    public List<LogmentData> logmentItemData = new List<LogmentData>();
    /// <summary>
    /// Path rows from the FormId table, where itemId holds a LogmentPathEnum value; searched by
    /// GetLogmentPathName.
    /// </summary>
    public List<LogmentData> logmentPathData = new List<LogmentData>();
    /// <summary>
    /// Stack of UI paths whose last element is the current one; NonSerialized keeps it out of
    /// Unity's serialized component data.
    /// </summary>
    [NonSerialized]
    public List<LogmentPathEnum> uiPath = new List<LogmentPathEnum>();
    public void Awake()
    {
        self = this;
        ReadXml();
    }
    private void ReadXml()
    {
        // Clearing first means a second call replaces the rows instead of appending duplicates.
        logmentPathData.Clear();
        logmentItemData.Clear();
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver set, external DTDs and entities referenced by the XML are not fetched.
        xmlDoc.XmlResolver = null;
        XmlElement rootElement;
        //读取文件
        System.Object asset = Resources.Load("AllDatas/FormId");
        // Resources.Load returns null for a missing asset and the as cast yields null for a
        // non-text asset; in either case reading tx.text throws and nothing is loaded.
        TextAsset tx = asset as TextAsset;
        xmlDoc.LoadXml(tx.text);
        rootElement = xmlDoc.DocumentElement;
        // The bare name selects the document's root element only when it is named ArrayOfItem;
        // each child of that root becomes one path row.
        XmlNode arrayNode = xmlDoc.SelectSingleNode("ArrayOfItem");
        //遍历它的每个子节点
        foreach (XmlElement x1 in arrayNode.ChildNodes)
        {
            // Each row needs name and itemId children. A missing child makes SelectSingleNode
            // return null, and a non-integer itemId makes int.Parse throw; either aborts the whole
            // load. A non-element child such as an XML comment fails the XmlElement cast in the
            // foreach.
            LogmentData eq = new LogmentData();
            XmlNode node = x1.SelectSingleNode("name");
            eq.itemName = node.InnerText;
            XmlNode node2 = x1.SelectSingleNode("itemId");
            eq.itemId = int.Parse(node2.InnerText);
            logmentPathData.Add(eq);
        }
        // The build channel picks the item table: one channel value loads Items_UUC and every
        // other value loads Items. InitSet.self must already be set when this runs.
        string fileName = InitSet.self.buildChannel == BuildChannnel.悠悠村 ? "Items_UUC" : "Items";

        asset = Resources.Load("AllDatas/" + fileName);
        tx = asset as TextAsset;
        // The same XmlDocument is reused; LoadXml replaces its previous contents.
        xmlDoc.LoadXml(tx.text);
        rootElement = xmlDoc.DocumentElement;
        arrayNode = xmlDoc.SelectSingleNode("ArrayOfItem");
        foreach (XmlElement x1 in arrayNode.ChildNodes)
        {
            // Item rows need all six children: name, itemId, sdkID, Count, price and description.
            LogmentData eq = new LogmentData();
            XmlNode node = x1.SelectSingleNode("name");
            eq.itemName = node.InnerText;
            XmlNode node2 = x1.SelectSingleNode("itemId");
            eq.itemId = int.Parse(node2.InnerText);
            XmlNode node3 = x1.SelectSingleNode("sdkID");
            eq.sdkID = int.Parse(node3.InnerText);
            XmlNode node4 = x1.SelectSingleNode("Count");
            eq.nums = int.Parse(node4.InnerText);
            XmlNode node5 = x1.SelectSingleNode("price");
            // float.Parse uses the current culture, so the decimal separator in price must match
            // it.
            eq.Price = float.Parse(node5.InnerText);
            XmlNode node6 = x1.SelectSingleNode("description");
            eq.description = node6.InnerText;
            logmentItemData.Add(eq);
        }
    }
    /// <summary>
    /// 根据角色类型，角色id和type获得相应的logment枚举
    /// </summary>
    public LogmentItemEnum GetRoleEnumType(RoleType roleType, int roleI, RoleLogmentType roleLogmentType)
    {
        // For roleI 0-4 the result is the group's first member plus roleI, so each group's five
        // members must stay consecutive in LogmentItemEnum. For example, Relive with roleI 3 gives
        // Item_Tank1_Relive + 3, the fourth tank entry.
        switch (roleI)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                // Every roleType other than T_Tank gets plane entries. A RoleLogmentType outside
                // the five named values falls to the final else and is treated like Buy.
                if (roleLogmentType == RoleLogmentType.Buy)
                    return roleType == RoleType.T_Tank ? (LogmentItemEnum)((int)LogmentItemEnum.Item_Tank1 + roleI) : (LogmentItemEnum)((int)LogmentItemEnum.Item_Plane1 + roleI);
                else if (roleLogmentType == RoleLogmentType.Relive)
                    return roleType == RoleType.T_Tank ? (LogmentItemEnum)((int)LogmentItemEnum.Item_Tank1_Relive + roleI) : (LogmentItemEnum)((int)LogmentItemEnum.Item_Plane1_Relive + roleI);
                else if (roleLogmentType == RoleLogmentType.Repair)
                    return roleType == RoleType.T_Tank ? (LogmentItemEnum)((int)LogmentItemEnum.Item_Tank1_Repair + roleI) : (LogmentItemEnum)((int)LogmentItemEnum.Item_Plane1_Repair + roleI);
                else if (roleLogmentType == RoleLogmentType.MaxLv)
                    return roleType == RoleType.T_Tank ? (LogmentItemEnum)((int)LogmentItemEnum.Item_Tank1_MaxLv + roleI) : (LogmentItemEnum)((int)LogmentItemEnum.Item_Plane1_MaxLv + roleI);
                else if (roleLogmentType == RoleLogmentType.UpLv)
                    return roleType == RoleType.T_Tank ? (LogmentItemEnum)((int)LogmentItemEnum.Item_Tank1_UpLv + roleI) : (LogmentItemEnum)((int)LogmentItemEnum.Item_Plane1_UpLv + roleI);
                else
                    return roleType == RoleType.T_Tank ? (LogmentItemEnum)((int)LogmentItemEnum.Item_Tank1 + roleI) : (LogmentItemEnum)((int)LogmentItemEnum.Item_Plane1 + roleI);
            // Index 5 is not reached by an offset; it maps straight to the named Tank6 or Plane6
            // entries.
            case 5:
                if (roleLogmentType == RoleLogmentType.Buy)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank6 : LogmentItemEnum.Item_Plane6;
                else if (roleLogmentType == RoleLogmentType.Relive)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank6_Relive : LogmentItemEnum.Item_Plane6_Relive;
                else if (roleLogmentType == RoleLogmentType.Repair)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank6_Repair : LogmentItemEnum.Item_Plane6_Repair;
                else if (roleLogmentType == RoleLogmentType.MaxLv)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank6_MaxLv : LogmentItemEnum.Item_Plane6_MaxLv;
                else if (roleLogmentType == RoleLogmentType.UpLv)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank6_UpLv : LogmentItemEnum.Item_Plane6_UpLv;
                else
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank6 : LogmentItemEnum.Item_Plane6;
            // For roleI 6, tanks map to the Tank7 entries and planes map to the Plane6 entries.
            case 6:
                if (roleLogmentType == RoleLogmentType.Buy)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank7 : LogmentItemEnum.Item_Plane6;
                else if (roleLogmentType == RoleLogmentType.Relive)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank7_Relive : LogmentItemEnum.Item_Plane6_Relive;
                else if (roleLogmentType == RoleLogmentType.Repair)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank7_Repair : LogmentItemEnum.Item_Plane6_Repair;
                else if (roleLogmentType == RoleLogmentType.MaxLv)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank7_MaxLv : LogmentItemEnum.Item_Plane6_MaxLv;
                else if (roleLogmentType == RoleLogmentType.UpLv)
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank7_UpLv : LogmentItemEnum.Item_Plane6_UpLv;
                else
                    return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank7 : LogmentItemEnum.Item_Plane6;
            // Negative or larger indices fall back to the first tank or plane purchase entry,
            // whatever RoleLogmentType was asked for.
            default:
                return roleType == RoleType.T_Tank ? LogmentItemEnum.Item_Tank1 : LogmentItemEnum.Item_Plane1;
        }
    }
    /// <summary>
    /// When add is true, path is pushed. Otherwise path is ignored and the top entry is popped, and
    /// an empty stack is left unchanged.
    /// </summary>
    public void changeUIPath(LogmentPathEnum path, bool add)
    {
        if (add)
            uiPath.Add(path);
        else
        {
            if (uiPath.Count > 0)
                uiPath.RemoveAt(uiPath.Count - 1);
        }
    }
    /// <summary>
    /// Peeks the stack; with nothing pushed, the current path is Path_MainMenu.
    /// </summary>
    public LogmentPathEnum getCurUIPath()
    {
        if (uiPath.Count > 0)
            return uiPath[uiPath.Count - 1];
        else
            return LogmentPathEnum.Path_MainMenu;
    }
    /// <summary>
    /// Returns the name of the first item row whose itemId equals the enum's integer value, or an
    /// empty string when no row matches.
    /// </summary>
    public string GetLogmentItemName(LogmentItemEnum itemEnum)
    {
        for (int i = 0; i < logmentItemData.Count; i++)
        {
            if (logmentItemData[i].itemId == (int)itemEnum)
                return logmentItemData[i].itemName;
        }
        return string.Empty;
    }
    /// <summary>
    /// Integer overload of the same search; duplicate itemIds resolve to the earliest row.
    /// </summary>
    public string GetLogmentItemName(int itemEnum)
    {
        for (int i = 0; i < logmentItemData.Count; i++)
        {
            if (logmentItemData[i].itemId == itemEnum)
                return logmentItemData[i].itemName;
        }
        return string.Empty;
    }
    /// <summary>
    /// Same linear first-match search over the path rows, returning an empty string when nothing
    /// matches.
    /// </summary>
    public string GetLogmentPathName(LogmentPathEnum pathEnum)
    {
        for (int i = 0; i < logmentPathData.Count; i++)
        {
            if (logmentPathData[i].itemId == (int)pathEnum)
                return logmentPathData[i].itemName;
        }
        return string.Empty;
    }
    public Role GetLogmentItemRole(LogmentItemEnum itemEnum)
    {
        return GetLogmentItemRole((int)itemEnum);
    }
    /// <summary>
    /// Reverses GetRoleEnumType for purchase entries only. It returns a new Role for the tank 1-7
    /// and plane 1-6 ids and null for any other id, so callers must check for null.
    /// </summary>
    public Role GetLogmentItemRole(int itemEnum)
    {
        Role role = new Role();
        switch (itemEnum)
        {
            case (int)LogmentItemEnum.Item_Tank1:
            case (int)LogmentItemEnum.Item_Tank2:
            case (int)LogmentItemEnum.Item_Tank3:
            case (int)LogmentItemEnum.Item_Tank4:
            case (int)LogmentItemEnum.Item_Tank5:
                role.roleType = RoleType.T_Tank;
                // This yields 0-4 only if Item_Tank1..5 hold 11-15; for example, 13 gives 2. The
                // plane branch likewise assumes 16-20.
                role.roleI = itemEnum - 11;
                break;
            case (int)LogmentItemEnum.Item_Tank6:
                role.roleType = RoleType.T_Tank;
                // Tank6 and Tank7 give the fixed indices 5 and 6, matching the cases in
                // GetRoleEnumType.
                role.roleI = 5;
                break;
            case (int)LogmentItemEnum.Item_Tank7:
                role.roleType = RoleType.T_Tank;
                role.roleI =6;
                break;
            case (int)LogmentItemEnum.Item_Plane1:
            case (int)LogmentItemEnum.Item_Plane2:
            case (int)LogmentItemEnum.Item_Plane3:
            case (int)LogmentItemEnum.Item_Plane4:
            case (int)LogmentItemEnum.Item_Plane5:
                role.roleType = RoleType.T_Plane;
                role.roleI = itemEnum - 16;
                break;
            // Plane6 gives 5 and no plane id gives 6, so plane index 6 round-trips through
            // GetRoleEnumType and back to 5.
            case (int)LogmentItemEnum.Item_Plane6:
                role.roleType = RoleType.T_Plane;
                role.roleI = 5;
                break;
            default:
                role = null;
                break;
        }
        return role;
    }
}
