using UnityEngine;

public class equipInfo : MonoBehaviour
{
    public CheckBox axe;
    public CheckBox pick;
    public CheckBox fish;
    public CheckBox wheel;
    public CheckBox weapon;
    public ItemSlot weaponEq;
    public ItemSlot secondWep;
    public ItemSlot fishEq;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only rock, tree and fish map to the pick, axe and fish boxes. Every other name returns
    /// false, including the wheel and weapon items.
    /// </summary>
    public bool CanEquip(string item)
    {

        if(item == "rock")
        {
            return pick.Checked;
        }

        if(item == "tree")
        {
            return axe.Checked;
        }

        if(item == "fish")
        {
            return fish.Checked;
        }


        return false;
    }
}
