/*
 * Records edited in the Inspector: GameItem describes an inventory item and DisplayItem a named
 * Min–Max range; ItemLibrary finds both by ItemName.
 */
using UnityEngine;

[System.Serializable]
public class GameItem
{
    public string ItemName;
    public string DisplayName;
    public bool Trashable = false;
    public int TradeValue = 5;
    public bool ColorOver = false;
    public Color Color;
    public Sprite InventoryImage;
    public Sprite MagneticImage;
}
[System.Serializable]
public class DisplayItem
{
    public string ItemName;
    public float Min = 1f;
    public float Max = 10f;
}
