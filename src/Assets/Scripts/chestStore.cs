using UnityEngine;

// what a chest holds - nine slots of items and quantities
public class chestStore : MonoBehaviour
{
    public string[] itms = new string[9] { "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty" };
    public int[] qty = new int[9];
    // open chest menu (cleared by XObject when it closes)
    public GameObject chest;

    // chest menu opened - show what the chest holds
    public void setChest(GameObject chestMenu)
    {
        chest = chestMenu;
        LoadChest();
    }

    // put the kept items into the open chest menu
    public void LoadChest()
    {
        if (chest != null){
            ItemSlot[] slots = chest.GetComponentsInChildren<ItemSlot>();
            for (int i = 0; i < slots.Length && i < itms.Length; i++){
                slots[i].SetItemInfo(itms[i], qty[i]);
            }
        }
    }

    // keep what is put in or taken out while the menu is open
    void Update()
    {
        if (chest != null){
            ItemSlot[] slots = chest.GetComponentsInChildren<ItemSlot>();
            for (int i = 0; i < slots.Length && i < itms.Length; i++){
                itms[i] = slots[i].Name;
                qty[i] = slots[i].quantity;
            }
        }
    }
}
