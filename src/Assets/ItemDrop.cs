/*
 * Serializable data record for one possible drop: an item name, a drop chance, a quantity and an
 * experience amount.
 */
using UnityEngine;

[System.Serializable]
public class ItemDrop
{
    public string ItemName;
    public float DropChance;

    public int Quantity = 1;
    public int Experience = 1;

}
