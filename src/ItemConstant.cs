/*
 * Named integer ids for the card items, with values 100 to 104.
 */
using UnityEngine;

public class ItemConstant
{
    public const int Item_Card_Repair_RoleT = 100;

    public const int Item_Card_Repair_RoleP = 101;

    public const int Item_Card_Cion = 102;

    public const int Item_Card_Protect = 103;

    public const int Item_Card_Time = 104;
}
