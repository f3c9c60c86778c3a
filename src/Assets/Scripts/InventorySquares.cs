/*
 * Owns a 24-slot inventory grid of ItemSlot objects and the operations other scripts use on it:
 * counting, adding, removing, coin payment and building magnetic pickups. Start builds the grid,
 * so every method that reads slots needs Start to have run. TotalCount and HasItem include the
 * stack held on the mouse, and RemoveItem takes from it last. When a new item type has no free
 * slot or no inventory sprite, AddItem can spill it into the world. Coins count gold as 100,
 * silver as 10 and copper as 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventorySquares : MonoBehaviour
{
    public  class Item
    {
        public string item{get;set;}
        public int qty {get;set;}
    }
    private GameObject[]    slots = new GameObject[24];
    public List<string>     discovered = new List<string>(); 
    public GameObject       Square;
    public GameObject       Corner;
    public GameObject       MagneticItem;
    public ItemLibrary      library;
    public int              rows = 8;
    public Sprite[]         sprites;
    private Vector3         original;
    private MouseItem       mi;
    void Start(){
        mi =  GameObject.FindObjectOfType<MouseItem>();
        original = Corner.transform.position;
        library =  GameObject.FindObjectOfType<ItemLibrary>();
        // Each of 8 rows places 3 squares 2.1 apart on x, then steps down 2 and returns to the
        // starting x; a slot's index is row·3 + column.
        for(int i = 0; i < 8; i++){
           for(int j = 0; j < 3; j++){
               GameObject sq = GameObject.Instantiate(Square,Corner.transform.position, Corner.transform.rotation);
               sq.transform.parent = this.gameObject.transform;
               sq.tag = "inventory";
               Corner.transform.position += new Vector3(2.1f,0,0);
               slots[(i*3) + j] = sq;
           }
            Corner.transform.position += new Vector3(0,-2f,0);
            Corner.transform.position = new Vector3(original.x, Corner.transform.position.y, Corner.transform.position.z);
        }
    }
    /// <summary>
    /// Lists every non-empty slot as name and quantity; the item held on the mouse is not included.
    /// </summary>
    public  List<InventorySquares.Item> GetInventory(){
         List<InventorySquares.Item> items = new List<InventorySquares.Item>();
         for(int i = 0; i < slots.Length; i++){
             ItemSlot slot = slots[i].GetComponent<ItemSlot>(); 
             if(slot.Name != "empty"){
                 InventorySquares.Item inv = new InventorySquares.Item();
                 inv.item = slot.Name;
                 inv.qty = slot.quantity;
                 items.Add(inv);
                 
             }
         }
         return items;
    }
    /// <summary>
    /// Treats a positive RemoveQuantity result as the amount still owed. For 7 from slots of 4 and
    /// 5, the first returns 3 and the second 0, which counts as removed. If the slots fall short,
    /// the held mouse stack pays the rest when it holds enough, and it is reset when emptied.
    /// </summary>
    public bool RemoveItem(string ItemName, int amount){
        bool removed = false;
        int rAmt = amount;
        for(int i = 0; i < slots.Length; i++){
            if(ItemName == slots[i].GetComponent<ItemSlot>().Name){
                int r = slots[i].GetComponent<ItemSlot>().RemoveQuantity(rAmt);
                if( r > 0){
                    rAmt = r;
                }else{
                    removed = true;
                    break;
                }    
            }
        }
        if(mi.ItemName == ItemName){
            if(rAmt <= mi.quantity){
                if(!removed){
                    mi.quantity -= rAmt;
                    if(mi.quantity <= 0){
                        mi.Reset();
                    }
                    removed = true;
                }
                    
            }
        }
        return removed;
    }
    /// <summary>
    /// Totals the coins in copper units: 1 gold, 3 silver and 4 copper make 134. When that covers
    /// the amount, up to four indivChange passes run. The first never breaks coins; each later pass
    /// may break one larger coin into ten smaller ones. The mouse stack is not counted.
    /// </summary>
    public bool chargeAmount(int amount){
        int checkAmount = 0;
        bool charged = false;
        for(int i = 0; i < slots.Length; i++){
            if("goldcoin" == slots[i].GetComponent<ItemSlot>().Name){
                int amt = slots[i].GetComponent<ItemSlot>().quantity;
                checkAmount += amt*100;
            }
            if("silvercoin" == slots[i].GetComponent<ItemSlot>().Name){
                int amt = slots[i].GetComponent<ItemSlot>().quantity;
                checkAmount += amt*10;
            }
            if("coppercoin" == slots[i].GetComponent<ItemSlot>().Name){
                int amt = slots[i].GetComponent<ItemSlot>().quantity;
                checkAmount += amt;
            }
        }
        int amtC = amount;
        if(checkAmount >= amount){
            int unpaid = indivChange(amtC);
            if(unpaid <= 0){
                charged = true;
            }
            if(!charged){
                unpaid = indivChange(unpaid,true);
                if(unpaid <= 0){
                    charged = true;
                }
                if(!charged){
                    unpaid = indivChange(unpaid,true);
                    if(unpaid <= 0){
                        charged = true;
                    }
                    if(!charged){
                        unpaid = indivChange(unpaid,true);
                        if(unpaid <= 0){
                            charged = true;
                        }
                    }
                }
            }
            if(!charged){ // give back what the passes took
                // Returns what the passes took in the fewest coins: with 57 owed and 7 unpaid, 50
                // was paid and comes back as 5 silver.
                int paid = amtC - unpaid;
                if(paid >= 100){
                    AddItem("goldcoin",paid/100,false,true);
                }
                if(paid%100 >= 10){
                    AddItem("silvercoin",paid%100/10,false,true);
                }
                if(paid%10 > 0){
                    AddItem("coppercoin",paid%10,false,true);
                }
            }
        }else{
             notifyMessage notify = GameObject.FindObjectOfType<notifyMessage>();
             notify.CreateMessage("Not Enough Funds!  ",0);
        }
        return charged;
    }
    /// <summary>
    /// Pays greedily, one coin at a time: gold first, then silver, then copper. It returns the debt
    /// still left, which is 0 once paid. With brk set, it may break one gold into 10 silver, or one
    /// silver into 10 copper, and then clears brk, so each pass breaks at most one coin. For
    /// example, owing 5 with only 1 silver, the first pass returns 5. A second pass with brk turns
    /// the silver into 10 copper and pays 5 of them.
    /// </summary>
    public int indivChange(int amt, bool brk=false){
        int amtC = amt;
        for(int i = 0; i < slots.Length; i++){
            if("goldcoin" == slots[i].GetComponent<ItemSlot>().Name){
                if(amt >= 100){
                    int coins = slots[i].GetComponent<ItemSlot>().quantity;
                    for(int j = 0; j < coins; j++){
                        if(amt >= 100){
                            amt -= 100;
                            slots[i].GetComponent<ItemSlot>().RemoveQuantity(1);
                            amtC = amt;
                        }else{
                            break;
                        }
                    } 
                }
            }
            if(amt <= 0){
                amtC = 0;
                break;
            }
            // TotalCount includes the mouse stack, so silver held on the mouse prevents a gold
            // from breaking when less than 10 is owed.
            if((amt >= 10 || TotalCount("silvercoin") == 0) && amt < 100 && "goldcoin" == slots[i].GetComponent<ItemSlot>().Name){
                if(brk){
                    slots[i].GetComponent<ItemSlot>().RemoveQuantity(1);
                    AddItem("silvercoin",10,false,true);
                    brk = false;
                }
            }
        }
        for(int i = 0; i < slots.Length; i++){
            if("silvercoin" == slots[i].GetComponent<ItemSlot>().Name){
                if(amt >= 10){
                    int coins = slots[i].GetComponent<ItemSlot>().quantity;
                    for(int j = 0; j < coins; j++){
                        if(amt >= 10){
                            amt -= 10;
                            slots[i].GetComponent<ItemSlot>().RemoveQuantity(1);
                            amtC = amt;
                        }else{
                            break;
                        }
                    } 
                }
            }
            if(amt <= 0){
                amtC = 0;
                break;
            }
            if(amt < 10 && "silvercoin" == slots[i].GetComponent<ItemSlot>().Name){
                if(brk){
                    slots[i].GetComponent<ItemSlot>().RemoveQuantity(1);
                    AddItem("coppercoin",10,false,true);
                    brk = false;
                }
            }
        }
        for(int i = 0; i < slots.Length; i++){
            if("coppercoin" == slots[i].GetComponent<ItemSlot>().Name){
                if(amt >= 1){
                    int coins = slots[i].GetComponent<ItemSlot>().quantity;
                    for(int j = 0; j < coins; j++){
                        if(amt >= 1){
                            amt -= 1;
                            slots[i].GetComponent<ItemSlot>().RemoveQuantity(1);
                            amtC = amt;
                        }else{
                            break;
                        }
                    } 
                }
            }
            if(amt <= 0){
                amtC = 0;
                break;
            }
        }
        // amtC follows amt except when forced to 0, so the result is the remaining debt.
        if(amtC != 0){
            amtC = amt;
        }
        return amtC;
    }
    public int TotalCount(string item){
        int count = 0;
         for(int i = 0; i < slots.Length; i++){
            if(item == slots[i].GetComponent<ItemSlot>().Name){
                int amt = slots[i].GetComponent<ItemSlot>().quantity;
                count += amt;
            }
         }
         if(mi.ItemName == item){
             count = count + mi.quantity;
         }
         return count;
    }
    public bool HasItem(string name, int amount){
        bool enough = false;
        if(TotalCount(name) >= amount){
            enough = true;
        }
        return enough;
     }
     /// <summary>
     /// Reports true for every name; the discovered list is not consulted.
     /// </summary>
     public bool HasDiscovered(string ItemName){
         return true;
     }
	/// <summary>
	/// Writes straight into a slot by index, which must be 0 to 23.
	/// </summary>
	public void SetItem(string ItemName, int amount, int slot){
        slots[slot].GetComponent<ItemSlot>().SetItemInfo(ItemName,amount,false);
	}
     /// <summary>
     /// Records the name as discovered. It then stacks onto the first slot holding the same name,
     /// or else fills the first empty slot, but only when the library supplies an inventory sprite.
     /// It returns true when the item was stored. On failure it returns false, and if add is set it
     /// spawns amount single magnetic items at the object named "Body".
     /// </summary>
     public bool AddItem(string ItemName, int amount, bool sound=true, bool add=true){
        if(!discovered.Contains(ItemName)){
            discovered.Add(ItemName);
        }
        bool stacked = false;
         int emptySlot = -1;
         for(int i = 0; i < slots.Length; i ++){
             if(ItemName == slots[i].GetComponent<ItemSlot>().Name){
                 stacked = true;
                 slots[i].GetComponent<ItemSlot>().AddQuantity(amount);
                 if(sound){
                    this.gameObject.GetComponent<AudioSource>().Play();
                 }
                 break;
             }else if(slots[i].GetComponent<ItemSlot>().Name == "empty" && emptySlot < 0){
                 emptySlot = i;
             }
         }
         if(!stacked){
             GameItem g = library.GetItemByName(ItemName);
             Sprite sp = null;
             if(g != null){
                 sp = g.InventoryImage;
             }
             if(sp != null && emptySlot != -1){
                slots[emptySlot].GetComponent<ItemSlot>().AddItem(ItemName,amount,sp);
                if(sound){
                    this.gameObject.GetComponent<AudioSource>().Play();
                }
             }else{
                emptySlot = -1;
             }
         }
         if(emptySlot == -1 && !stacked){
            if(add){
                for(int i = 0; i < amount; i ++){
                   GameObject m = GetMagneticItem(ItemName,1);
                    GameObject.Instantiate(m,GameObject.Find("Body").transform.position,m.transform.rotation);
                }
            }
             return false;
         }
         return true;
     }
     /// <summary>
     /// Same as the other overload, but attaches keys[i]/values[i] as details when a new slot is
     /// filled. The arrays are parallel, and stacking onto an existing slot ignores them.
     /// </summary>
     public bool AddItem(string ItemName, int amount,string[] keys, string []values, bool sound=true, bool add=true){
        if(!discovered.Contains(ItemName)){
            discovered.Add(ItemName);
        }
        bool stacked = false;
        int emptySlot = -1;
         for(int i = 0; i < slots.Length; i ++){
             if(ItemName == slots[i].GetComponent<ItemSlot>().Name){
                 stacked = true;
                 slots[i].GetComponent<ItemSlot>().AddQuantity(amount);
                 if(sound){
                    this.gameObject.GetComponent<AudioSource>().Play();
                 }
                 break;
             }else if(slots[i].GetComponent<ItemSlot>().Name == "empty" && emptySlot < 0){
                 emptySlot = i;
             }
         }
         if(!stacked){
             GameItem g = library.GetItemByName(ItemName);
             Sprite sp = null;
             if(g != null){
                 sp = g.InventoryImage;
             }
             if(sp != null && emptySlot != -1){
                slots[emptySlot].GetComponent<ItemSlot>().AddItem(ItemName,amount,sp);
                for(int i = 0; i < keys.Length; i ++){
                    slots[emptySlot].GetComponent<ItemSlot>().AddDetail(keys[i],values[i]);
                }
                if(sound){
                    this.gameObject.GetComponent<AudioSource>().Play();
                }
             }else{
                emptySlot = -1;
             }
         }
         if(emptySlot == -1 && !stacked){
             if(add){
                for(int i = 0; i < amount; i ++){
                   GameObject m = GetMagneticItem(ItemName,1);
                    GameObject.Instantiate(m,GameObject.Find("Body").transform.position,m.transform.rotation);
                }
             }
            return false;
         }
         return true;
     }
    /// <summary>
    /// Configures and returns the shared MagneticItem prefab itself, so each call overwrites the
    /// last one's settings. The sprite is MagneticImage, falling back to InventoryImage, tinted
    /// when ColorOver is set; an unknown name gives no sprite and white. This overload leaves xp as
    /// previously set.
    /// </summary>
    public GameObject GetMagneticItem(string ItemName, int qty){
        GameItem item = library.GetItemByName(ItemName);
        magneticItem mag =  MagneticItem.GetComponent<magneticItem>();
        mag.Dist = 7;
        mag.ItemName = new string[]{ItemName};
        mag.quantity = new int[]{qty};
        Sprite sp = null;
        Color c = new Color(1,1,1,1);
        if(item != null){
            sp = item.MagneticImage;
            if(sp == null){
                sp = item.InventoryImage;
            }
            if(item.ColorOver){
                c = item.Color;
            }
        }
        mag.GetComponent<SpriteRenderer>().sprite = sp; 
        mag.GetComponent<SpriteRenderer>().color = c;     
        return MagneticItem;
    }
    /// <summary>
    /// Same as above, but also sets the xp carried by the pickup.
    /// </summary>
    public GameObject GetMagneticItem(string ItemName, int qty, int xp){
        GameItem item = library.GetItemByName(ItemName);
        magneticItem mag =  MagneticItem.GetComponent<magneticItem>();
        mag.Dist = 7;
        mag.ItemName = new string[]{ItemName};
        mag.quantity = new int[]{qty};
        mag.xp = xp;
        Sprite sp = null;
        Color c = new Color(1,1,1,1);
        if(item != null){
            sp = item.MagneticImage;
            if(sp == null){
                sp = item.InventoryImage;
            }
            if(item.ColorOver){
                c = item.Color;
            }
        }
        mag.GetComponent<SpriteRenderer>().sprite = sp; 
        mag.GetComponent<SpriteRenderer>().color = c;     
        return MagneticItem;
    }
    /// <summary>
    /// A fixed damage table by item name; any unlisted name gives 3.
    /// </summary>
    public float GetDamage(string iName){
        if(iName == "stone"){
            return 10;
        }
        if(iName == "wood"){
            return 5;
        }
        if(iName == "salt"){
            return 5;
        }
        if(iName == "goldcoin"){
            return 15;
        }
        if(iName == "silvercoin"){
            return 10;
        }
        if(iName == "coppercoin"){
            return 5;
        }
        if(iName == "ironbar"){
            return 12;
        }
        if(iName == "tinbar"){
            return 10;
        }
        if(iName == "coal"){
            return 5;
        }
        if(iName == "apple"){
            return 5;
        }
        if(iName == "coconut"){
            return 10;
        }
        return 3;
    }
    void Update(){
    }
}
