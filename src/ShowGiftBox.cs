/*
 * Parses a configuration string of gift-offer rows, then decides at certain UI points whether to
 * pop up a paid gift panel. GetShowGiftBoxData must run first: it fills the integer table and sets
 * the flag every query checks. beShowGiftBox takes the rows for the asked path that pass a random
 * roll and still have pops left, and picks the cheapest eligible gift priced under 50. It spends
 * one pop from that row and opens the gift through openGiftBox, which also logs the page change.
 * The other queries look for rows of types 11 and 12, and GetGiftBoxPathEnum maps popup points to
 * log paths.
 */
using UnityEngine;
using DG.Tweening;

public class ShowGiftBox : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and read by callers as the shared instance, so the most recently awakened
    /// component is the one used.
    /// </summary>
    public static ShowGiftBox self;
    /// <summary>
    /// Stays false until GetShowGiftBoxData runs; before then beShowGiftBox returns false, and the
    /// two button queries return false unless popUpPayment is set.
    /// </summary>
    bool hasShowGiftBox;

    /// <summary>
    /// 礼包数据 第一是类型 第二是 弹出方式 第三是概率 第四是弹出次数
    /// </summary>
    int[][] showGiftBoxData;

    /// <summary>
    /// Keeps the last raw string passed to GetShowGiftBoxData.
    /// </summary>
    string dd = "sdfsd";

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Rows are separated by commas and fields by underscores, read by position as type, path,
    /// probability and pops left. For example "1_2_30_3,4_2_50_1" becomes {1,2,30,3} and
    /// {4,2,50,1}. Each call replaces the whole table, so pop counters spent earlier are restored
    /// to the new values.
    /// </summary>
    public void GetShowGiftBoxData(string data)
    {
        dd = data;
        // A string without a comma holds one row and goes through the else branch into a one-row
        // table.
        if (data.Contains(","))
        {
            string[] a = data.Split(',');
            showGiftBoxData = new int[a.Length][];
            for (int i = 0; i < a.Length; i++)
            {
                int[] b = getData(a[i]);
                showGiftBoxData[i] = b;
            }
            hasShowGiftBox = true;

        }
        else
        {
            int[] a = getData(data);
            showGiftBoxData = new int[1][];
            showGiftBoxData[0] = a;
            hasShowGiftBox = true;
        }
         hasShowGiftBox = true;
    }

    /// <summary>
    /// Converts one row to integers; int.Parse throws FormatException on a non-numeric field, and a
    /// row containing no underscore yields null instead of an array.
    /// </summary>
    int[] getData(string str_data)
    {
        if (str_data.Contains("_"))
        {
            string[] a = str_data.Split('_');
            int[] i_data = new int[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                i_data[i] = int.Parse(a[i]);
            }
            return i_data;
        }
        return null;
    }

    /// <summary>
    /// Returns true only when a panel was actually opened, so callers can tell whether a popup took
    /// over the screen.
    /// </summary>
    public bool beShowGiftBox(GiftBoxPathEnum pathenum)
    {
        if (!hasShowGiftBox)
        {
            return false;
        }
        // A true JudgeChannel result suppresses every popup for this call, before any row is
        // examined or any pop spent.
        if (AldeniaManager.self.JudgeChannel())
        {
            return false;
        }



        // minprice starts at 50, so only gifts priced below 50 can be chosen, and each accepted
        // gift lowers the bar. The comparison is strict, so when two gifts cost the same, the
        // earlier row keeps the pick.
        GiftBoxEnum minprice_giftbox = GiftBoxEnum.Gift_NULL;
        float minprice = 50;
        int index = 0;

        // A row is considered when its path field equals the requested path's enum value and its
        // pops-left field is still positive.
        for (int i = 0; i < showGiftBoxData.Length; i++)
        {
            if ((int)pathenum == showGiftBoxData[i][1] && showGiftBoxData[i][3] > 0)
            {

                // Unity's integer Random.Range excludes the maximum, so draws run from 1 to 99.
                // With a probability field of 30 the row passes on 30 of 99 draws, and a value of
                // 99 or more always passes. Each matching row rolls independently.
                int showgift = Random.Range(1, 100);
                if (showgift <= showGiftBoxData[i][2])
                {
                    // Each case applies its own condition (a save flag, a CheckBuy result or a
                    // role level) and reads its price from PaymentData.self.DicData under a key
                    // that often differs from the type, e.g. type 16 reads key 20 and type 14
                    // reads key 100.
                    switch (showGiftBoxData[i][0])
                    {
                        // Type 1 qualifies only while saveVip1 is false.
                        case 1:
                            if (!(bool)Data.self.saveVip1 && minprice>PaymentData.self.DicData[1].Price)
                            {
                                minprice_giftbox = GiftBoxEnum.Gift_VIP1;
                                minprice=PaymentData.self.DicData[1].Price;
                                index = i;
                            }
                            break;
                        case 2:
                            if (!(bool)Data.self.saveVip2 && minprice > PaymentData.self.DicData[2].Price)
                            {
                                minprice_giftbox = GiftBoxEnum.Gift_VIP2;
                                minprice = PaymentData.self.DicData[2].Price;
                                index = i;
                            }
                            break;
                        // Type 16 is checked against saveVip3 and priced from key 20.
                        case 16:
                            if (!(bool)Data.self.saveVip3 && minprice > PaymentData.self.DicData[20].Price)
                            {
                                minprice_giftbox = GiftBoxEnum.Gift_VIP3;
                                minprice = PaymentData.self.DicData[20].Price;
                                index = i;
                            }
                            break;
                        // Type 17 matches no gift, so its rows roll but never change the pick;
                        // type 20 below behaves the same.
                        case 17:
                            break;
                        // Type 3 qualifies while either saveVip1 or saveVip2 is false and is
                        // priced from key 2, the same key as type 2. When both rows are eligible
                        // their prices tie and whichever row comes first keeps the pick.
                        case 3:
                            if (!(bool)Data.self.saveVip1 || !(bool)Data.self.saveVip2)
                            {
                                if (minprice > PaymentData.self.DicData[2].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_VIP_ALL;
                                    minprice = PaymentData.self.DicData[2].Price;
                                    index = i;
                                }
                            }
                            break;
                        // Types 4 and 5 qualify while their panel's CheckBuy returns false.
                        case 4:
                            if (!PanelGiftRole1CJ.CheckBuy())
                            {
                                if (minprice > PaymentData.self.DicData[3].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_CJHT;
                                    minprice = PaymentData.self.DicData[3].Price;
                                    index = i;
                                }
                            }
                            break;
                        case 5:
                            if (!PanelGiftRole2WD.CheckBuy())
                            {
                                if (minprice > PaymentData.self.DicData[4].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_WDXR;
                                    minprice = PaymentData.self.DicData[4].Price;
                                    index = i;
                                }
                            }
                            break;
                        // Type 6 qualifies while saveBuyGiftQGLW is false.
                        case 6:
                            if (!(bool)Data.self.saveBuyGiftQGLW)
                            {
                                if (minprice > PaymentData.self.DicData[5].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_QGLW;
                                    minprice = PaymentData.self.DicData[5].Price;
                                    index = i;
                                }
                            }
                            break;
                        // Type 7 qualifies while _savePlayers[3].level is zero or below. Types 8,
                        // 15, 18 and 13 check slots 4, 5, 6 and 2 the same way, and openGiftBox
                        // later passes that same slot number to the tank try-role panel (3 for
                        // Gift_Role1_4).
                        case 7:
                            if ((int)Data.self._savePlayers[3].level <= 0)
                            {
                                if (minprice > PaymentData.self.DicData[6].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Role1_4;
                                    minprice = PaymentData.self.DicData[6].Price;
                                    index = i;
                                }
                            }
                            break;
                        case 8:
                            if ((int)Data.self._savePlayers[4].level <= 0)
                            {
                                if (minprice > PaymentData.self.DicData[7].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Role1_5;
                                    minprice = PaymentData.self.DicData[7].Price;
                                    index = i;
                                }
                            }
                            break;
                        case 15:
                            if ((int)Data.self._savePlayers[5].level <= 0)
                            {
                                if (minprice > PaymentData.self.DicData[19].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Role1_6;
                                    minprice = PaymentData.self.DicData[19].Price;
                                    index = i;
                                }
                            }
                            break;

                        case 18:
                            if ((int)Data.self._savePlayers[6].level <= 0)
                            {
                                if (minprice > PaymentData.self.DicData[22].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Role1_7;
                                    minprice = PaymentData.self.DicData[22].Price;
                                    index = i;
                                }
                            }
                            break;
                        // Types 9, 10 and 19 check _saveFollowC slots 3, 4 and 5, and the matching
                        // plane try-role panel is opened with the same slot number.
                        case 9:
                            if ((int)Data.self._saveFollowC[3].level <= 0)
                            {
                                if (minprice > PaymentData.self.DicData[8].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Role2_4;
                                    minprice = PaymentData.self.DicData[8].Price;
                                    index = i;
                                }
                            }
                            break;
                        case 10:
                            if ((int)Data.self._saveFollowC[4].level <= 0)
                            {
                                if (minprice > PaymentData.self.DicData[9].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Role2_5;
                                    minprice = PaymentData.self.DicData[9].Price;
                                    index = i;
                                }
                            }
                            break;
                        case 19:
                            if ((int)Data.self._saveFollowC[5].level <= 0)
                            {
                                if (minprice > PaymentData.self.DicData[23].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Role2_6;
                                    minprice = PaymentData.self.DicData[23].Price;
                                    index = i;
                                }
                            }
                            break;
                        // Type 11 has no ownership condition and can become the pick, but the
                        // final check refuses to open it.
                        case 11:
                            if (minprice > PaymentData.self.DicData[15].Price)
                            {
                                minprice_giftbox = GiftBoxEnum.Gift_YSQ;
                                minprice = PaymentData.self.DicData[15].Price;
                                index = i;
                            }
                            break;
                        case 13:
                            if ((int)Data.self._savePlayers[2].level <= 0)
                            {
                                if (minprice > PaymentData.self.DicData[16].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Role1_3;
                                    minprice = PaymentData.self.DicData[16].Price;
                                    index = i;
                                }
                            }
                            break;
                        case 14:
                            // Type 14 needs the month gift to be showable and not yet bought.
                            if (PanelBuyMonth.BeShowBuyMonthGift && !PanelBuyMonth.beBuyMonthGift)
                            {
                                if (minprice > PaymentData.self.DicData[100].Price)
                                {
                                    minprice_giftbox = GiftBoxEnum.Gift_Month;
                                    minprice = PaymentData.self.DicData[100].Price;
                                    index = i;
                                }
                            }
                            break;
                        case 20:
                            break;
                        // Types 21 and 22 test the price first and then their purchase state; both
                        // conditions must hold for the pick to change.
                        case 21:
                            if (minprice > PaymentData.self.DicData[24].Price)
                            {
                                if (!PanelGiftSpecialGold.CheckBuy())
                                {
                                    minprice_giftbox = GiftBoxEnum.黄金荣耀降临礼包;
                                    minprice = PaymentData.self.DicData[24].Price;
                                    index = i;
                                }
                            }
                            break;
                        case 22:
                            if (minprice > PaymentData.self.DicData[21].Price)
                            {
                                if (!(bool)Data.self.saveBuyGift_001)
                                {
                                    minprice_giftbox = GiftBoxEnum.熊二支援礼包;
                                    minprice = PaymentData.self.DicData[21].Price;
                                    index = i; 
                                }
                            }
                            break;

                    }
                }
            }
        }
       
        // Only the single cheapest pick survives the loop. If that pick is Gift_YSQ, nothing opens
        // and no pop is spent, even when a pricier eligible gift was also found. For example, YSQ
        // at 6 and VIP1 at 12 both passing returns false.
        if (minprice_giftbox != GiftBoxEnum.Gift_NULL && minprice_giftbox != GiftBoxEnum.Gift_YSQ)
        {
            // Only the chosen row loses a pop; once its count reaches 0, that row no longer passes
            // the path filter.
            showGiftBoxData[index][3]--;
            openGiftBox(pathenum, minprice_giftbox);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps the chosen gift to its panel and builds a page-change record whose goal page and remark
    /// are both the gift's log path name. The record is sent after the panel opens.
    /// </summary>
    void openGiftBox(GiftBoxPathEnum pathenum, GiftBoxEnum boxenum)
    {

        bool beDoLogment = true;
        PageLog pagelog = new PageLog();
        pagelog.SetPageLogType(PageEnum.Page_Change);
        switch (boxenum)
        {
            case GiftBoxEnum.Gift_VIP1:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip1));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip1));
                PanelVip_Gold.OpenPanel(false);
                break;
            case GiftBoxEnum.Gift_VIP2:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip2));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip2));
                PanelVip_Diamond.OpenPanel(false);
                break;
            case GiftBoxEnum.Gift_VIP3:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip3));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip3));
                PanelVip_ZhiZun.OpenPanel(false);
                break;
            // beShowGiftBox never picks Gift_VIP3_CZ; this case is reachable only if other callers
            // pass it.
            case GiftBoxEnum.Gift_VIP3_CZ:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip3_CZ));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip3_CZ));
                PanelDynamicGift.OpenPanel(false);
                break;

            case GiftBoxEnum.Gift_VIP_ALL:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip));
                PanelVip.OpenPanel(false);
                break;
            case GiftBoxEnum.Gift_CJHT:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_CJHT));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_CJHT));
                PanelGiftRole1CJ.OpenPanel(false);
                break;
            case GiftBoxEnum.Gift_WDXR:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_WDXR));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_WDXR));
                PanelGiftRole2WD.OpenPanel(false);
                break;
            case GiftBoxEnum.Gift_QGLW:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_QGLW));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_QGLW));
                PanelGiftQGLW.OpenPanel();
                break;
            // The slot argument matches the save slot checked in beShowGiftBox; the trailing true,
            // false, null arguments are the same in every try-role case.
            case GiftBoxEnum.Gift_Role1_4:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 3, true, false,null);
                break;
            case GiftBoxEnum.Gift_Role1_5:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 4, true, false,null);
                break;
            case GiftBoxEnum.Gift_Role1_6:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 5, true, false,null);
                break;

            case GiftBoxEnum.Gift_Role1_3:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 2, true, false, null);
                break;
            case GiftBoxEnum.Gift_Role1_7:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                PanelTryUseRole.OpenPanel(RoleType.T_Tank, 6, true, false, null);
                break;
            case GiftBoxEnum.Gift_Role2_4:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                PanelTryUseRole.OpenPanel(RoleType.T_Plane, 3, true, false, null);
                break;
            case GiftBoxEnum.Gift_Role2_5:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                PanelTryUseRole.OpenPanel(RoleType.T_Plane, 4, true, false, null);
                break;
            case GiftBoxEnum.Gift_Role2_6:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_TryRole));
                PanelTryUseRole.OpenPanel(RoleType.T_Plane, 5, true, false, null);
                break;
            case GiftBoxEnum.Gift_Month:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Month));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Month));
                PanelBuyMonth.OpenPanel(false);
                break;
            // Gift_NewYear leaves beDoLogment true, so a page-change record with only its type set
            // is still logged.
            case GiftBoxEnum.Gift_NewYear:
                break;
            case GiftBoxEnum.黄金荣耀降临礼包:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.黄金荣耀降临礼包));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.黄金荣耀降临礼包));
                PanelGiftSpecialGold.OpenPanel();
                break;
            case GiftBoxEnum.熊二支援礼包:
                pagelog.SetGoalPage(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.熊二支援礼包001));
                pagelog.SetRemark(LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.熊二支援礼包001));
                PanelGiftRole2ZY_001.OpenPanel();
                break;
            // Any other value, including Gift_NULL and Gift_YSQ, opens nothing and skips logging.
            default:
                beDoLogment = false;
                break;
        }

        if (beDoLogment)
        {
            Logment.self.setPageGoto(pagelog);
        }
    }


    /// <summary>
    /// A true popUpPayment overrides everything, even when no data has been loaded. Otherwise the
    /// result is true only when a type-11 row is configured for Path_SelectChapter, regardless of
    /// its probability or remaining pops.
    /// </summary>
    public bool beShowGiftYSQBtn()
    {
        if (InitSet.self.popUpPayment)
        {
            return true;
        }
        if (!hasShowGiftBox)
        {
            return false;
        }
        if (AldeniaManager.self.JudgeChannel())
        {
            return false;
        }
        for (int i = 0; i < showGiftBoxData.Length; i++)
        {
            if (showGiftBoxData[i][1] == (int)GiftBoxPathEnum.Path_SelectChapter)
            {
                if (showGiftBoxData[i][0] == 11)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same gating as beShowGiftYSQBtn, but returns true when any row on any path has type
    /// 12.
    /// </summary>
    public bool beShowTryRoleBuy()
    {
        if (InitSet.self.popUpPayment)
        {
            return true;
        }
        if (!hasShowGiftBox)
        {
            return false;
        }
        if (AldeniaManager.self.JudgeChannel())
        {
            return false;
        }
        for (int i = 0; i < showGiftBoxData.Length; i++)
        {
            if (showGiftBoxData[i][0] == 12)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Path_Settle splits on Data.self.isGameWin into success or fail. Any unlisted path falls back
    /// to Path_SevenLogin, the same result as Path_LoginClose.
    /// </summary>
    public LogmentPathEnum GetGiftBoxPathEnum(GiftBoxPathEnum pathenum)
    {
        
        switch (pathenum)
        {
            case GiftBoxPathEnum.Path_LoginClose:
                return LogmentPathEnum.Path_SevenLogin;
            case GiftBoxPathEnum.Path_SelectChapter:
                return LogmentPathEnum.Path_SelectChapter;
            case GiftBoxPathEnum.Path_SelectPlane:
                return LogmentPathEnum.Path_SelectPlane;
            case GiftBoxPathEnum.Path_SelectTank:
                return LogmentPathEnum.Path_SelectTank;
            case GiftBoxPathEnum.Path_Settle:
                if (Data.self.isGameWin)
                {
                    return LogmentPathEnum.Path_Success;
                }
                else
                {
                    return LogmentPathEnum.Path_Fail;
                }
        }
        return LogmentPathEnum.Path_SevenLogin;
    }

    

}
