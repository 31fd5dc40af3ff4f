/*
 * Plain record for one item, holding values read from the item XML plus the saved count and level.
 */
using UnityEngine;

public class Item
{
    public int itemId;
    public int Count;
    public int Level;
    public int sdkID;
    public float Price;
    public string name;
    public string description;
}
