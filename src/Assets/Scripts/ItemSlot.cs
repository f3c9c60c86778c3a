/*
 * Holds one inventory stack (a name plus a count) and lets the player move it with the mouse
 * through a shared MouseItem that carries the picked-up stack. Each frame, Update runs only while
 * the cursor is over the slot. It applies the accept/block filters, then handles clicks: a left
 * press picks up the whole stack, a right press picks up half, and a button release merges, places
 * or replaces the carried stack. AddItem, SetItemInfo and SetItemSlot let other code set the
 * contents directly. Start must run first, because it looks up the library, the inventory and the
 * sprite's resting position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemSlot : MonoBehaviour
{
    /// <summary>
    /// Current stack size; the clearing paths in RemoveQuantity and SetItemInfo set it to 0
    /// together with Name "empty".
    /// </summary>
    public int quantity;
    public bool used;
    /// <summary>
    /// "empty" marks a slot with no item and is compared against MouseItem.ItemName in the same
    /// way.
    /// </summary>
    public string Name = "empty";
    /// <summary>
    /// Child object whose SpriteRenderer shows the item; it is also handed to MouseItem.SetItem
    /// when a stack is picked up.
    /// </summary>
    public GameObject sprt;
    public GameObject ShowText;

    private HidePanel hidePanel;
    /// <summary>
    /// Makes OnMouseOver refresh the count label only on the first hover.
    /// </summary>
    private bool firstenter = true;
    public  MouseItem mouseI;
    ItemLibrary library;
    InventorySquares inv;
    /// <summary>
    /// Per-slot key/value data; AddItem replaces it with a new dictionary when an empty slot
    /// receives an item.
    /// </summary>
    Dictionary<string, string> detail = new Dictionary<string, string>();

    /// <summary>
    /// Set by OnMouseOver and cleared by OnMouseExit, by the height check in Update, or when a
    /// filter rejects the carried item.
    /// </summary>
    bool mouseOver = false;
    public bool rClick = false;
    /// <summary>
    /// Throttles the hover name text shown in OnMouseOver; it is polled through CheckStatus.
    /// </summary>
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    void Start()
    {
       tmk.Start(0.1f);

        library = FindObjectOfType<ItemLibrary>();
        notify = FindObjectOfType<notifyMessage>();
        mouseI = FindObjectOfType<MouseItem>();
        // Child "c2" is kept at local y 200 while not hovered; OnMouseOver moves it to the origin
        // and OnMouseExit moves it back.
        GameObject child = gameObject.transform.Find("c2").gameObject;
        child.transform.localPosition = new Vector3(0, 200,0);
        GameObject b = GameObject.Find("topBar");
        hidePanel = GameObject.Find("chest").GetComponent<HidePanel>();
        inv = GameObject.Find("container").GetComponent<InventorySquares>();
         // Captured once, so every pickup passes the same resting local position to
         // MouseItem.SetItem.
         spriteOrigin = sprt.transform.localPosition;
    }
    Vector3 spriteOrigin;
    void Update()
    {
        if(mouseI == null) {
            mouseI =    FindObjectOfType<MouseItem>();
           notify = FindObjectOfType<notifyMessage>();
        }
        // Slots placed above world y 3 have mouseOver cleared every frame, so they never react to
        // clicks.
        if(this.transform.position.y > 3) {
            mouseOver = false;
        }
        // With filterBlock true the names in ItemFilters are rejected; with it false only those
        // names are accepted. For example, with filters {"wood"}, filterBlock false and the mouse
        // carrying "stone", found stays false, so the carried item is reset and "Item Blocked!" is
        // shown.
        if(ItemFilters != null && mouseI.ItemName != "empty" && mouseOver && ItemFilters.Length > 0) {
            bool found = false;

            for (int i = 0; i < ItemFilters.Length; i++) {
                if(mouseI.ItemName == ItemFilters[i]) {
                    found = true;
                    break;
                }                
            }
            if (filterBlock) {
                if (found) {
                    mouseOver = false;
                    mouseI.Reset();
                    notify.CreateMessage("Item Blocked! ",0);
                }


            }else {

                if (!found) {
                    mouseOver = false;
                    mouseI.Reset();
                    notify.CreateMessage("Item Blocked! ", 0);
                }

            }
        }
        if (mouseOver)
        {
            // A left press with an empty hand takes the whole stack: the drag sprite is
            // MagneticImage, falling back to InventoryImage, and is tinted when ColorOver is set.
            // RemoveQuantity(quantity) then empties this slot.
            if (Input.GetMouseButtonDown(0)) // left click
            {
                // ------------------- left click 
                if(mouseI.ItemName == "empty") {
                    GameItem item = library.GetItemByName(Name);
                    Sprite sp = null;
                    Color c = new Color(1, 1, 1, 1);
                    if(item != null) {
                        sp = item.MagneticImage;
                        if(sp == null) {
                            sp = item.InventoryImage;
                        }
                        if (item.ColorOver)
                        {
                            c = item.Color;
                        }
                    }

                    sprt.GetComponent<SpriteRenderer>().sprite = sp;
                    sprt.GetComponent<SpriteRenderer>().color = c;
                    mouseI.SetItem(Name, quantity, sprt, spriteOrigin);
                    RemoveQuantity(quantity);
                }
                // Clicking an empty slot that has filters shows a bubble listing the filter names.
                if(Name == "empty") {
                    if (notify != null) {
                        if (ItemFilters != null )
                        if (ItemFilters.Length >0) {
                            notify.CreateBubble(ItemFilters);
                        }
                    }
                }
            }
            else if  (Input.GetMouseButtonDown(1)) // right click
            {


                 // The carried item is reset before the split, so whatever the mouse held is
                 // replaced.
                 mouseI.Reset();
                // right click split in two

                if (quantity !=0) { 
                    // Integer halving, with the carried part raised to at least 1: from 5 the
                    // mouse takes 2 and 3 stay; from 1 the mouse takes 1 and the slot empties.
                    int qt =  quantity/ 2;
                    if(qt == 0) {
                        qt = 1;
                    }
                    // Only the right-click split records this slot as the source on the MouseItem.
                    mouseI.itemSlot = this;
                    mouseI.SetItem( Name, qt, sprt, spriteOrigin);
                    RemoveQuantity(qt);
                }
            }
            else if (Input.GetMouseButtonUp(1))// right click end
            {
                // On right release, a carried stack with the same name is merged in, and an empty
                // slot takes the carried stack. In every case mouseI.Reset() runs at the end.
                if(mouseI.ItemName != "empty")
                {
                    if ( mouseI.quantity != 0) {

                        if (mouseI.ItemName == Name) // same item put back!
                        {
                            AddQuantity(mouseI.quantity);
                            mouseI.quantity = 0;
                            mouseI.ItemName = "empty";
                        }
                        else if (Name == "empty")
                        {
                            // new item!
                            GameItem item = library.GetItemByName(mouseI.ItemName);
                            Sprite sp= null;
                            if(item != null) {
                                sp = item.InventoryImage;
                            }
                                // The carried item is placed only if the library item has an
                                // InventoryImage; otherwise this slot is left unchanged.
                                if(sp != null)
                                {
                                
                                Color c = new Color(1, 1, 1, 1);

                                if (item != null)
                                {
                                    if (item.ColorOver)
                                    {
                                        c = item.Color;
                                    }
                                }
                                    // For example, an empty slot at 0 that receives 4 carried
                                    // items ends at quantity 4 with the label "4".
                                    Name = mouseI.ItemName;
                                        AddQuantity(mouseI.quantity);

                                    sprt.GetComponent<SpriteRenderer>().sprite = sp;
                                    sprt.GetComponent<SpriteRenderer>().color = c;
                                mouseI.quantity = 0;
                                mouseI.ItemName = "empty";
                            }
                           
                        }
                        mouseI.Reset();
                    }
                    else
                    { // empty or wrong type, cancel    can go in any case, just pile it in with the rest
                        mouseI.Reset();
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0)) // left click end
            {
                // local release after local mouse click
                if (mouseI.ItemName != "empty")
                {
                    // Same merge and place rules as the right release, plus a branch for when the
                    // slot holds a different item.
                    if ( mouseI.quantity != 0) {
                        if (mouseI.ItemName == Name) // same item put back!
                        {
                            AddQuantity(mouseI.quantity);
                            mouseI.quantity = 0;
                            mouseI.ItemName = "empty";
                            mouseI.Reset();
                        }
                        else if (Name == "empty")
                        {
                            // new item!
                            GameItem item = library.GetItemByName(mouseI.ItemName);
                            Sprite sp = null;
                            if(item != null ) {
                                sp = item.InventoryImage;
                            }
                            if(sp != null)
                            {
                                Color c = new Color(1, 1, 1, 1);

                                if (item != null)
                                {
                                    if (item.ColorOver)
                                    {
                                        c = item.Color;
                                    }
                                }

                                Name = mouseI.ItemName;
                                AddQuantity(mouseI.quantity);

                                sprt.GetComponent<SpriteRenderer>().sprite = sp;
                                sprt.GetComponent<SpriteRenderer>().color = c;
                                mouseI.quantity = 0;
                                mouseI.ItemName = "empty";
                                mouseI.Reset();
                            }
                           
                        }
                        else if (library.GetItemByName(mouseI.ItemName) != null && library.GetItemByName(mouseI.ItemName).InventoryImage != null) // wrong type, swap with mouse!
                        {
                            // The carried values are copied before the mouse fields are cleared,
                            // because AddItem needs them afterwards.
                            string tempName = mouseI.ItemName;
                            int tempQuant = mouseI.quantity;
                            mouseI.quantity = 0;
                            mouseI.ItemName = "empty";
                            GameItem item = library.GetItemByName(tempName);
                            Sprite sp = item.InventoryImage;
                            AddItem(tempName, tempQuant, sp);

                        }
                        mouseI.Reset();
                    }
                    else
                    { // empty or wrong type, cancel    can go in any case, just pile it in with the rest
                        mouseI.Reset();
                    }
                   
                }

            }
        }


    }
    /// <summary>
    /// Adds with no upper limit and does not change Name; the label is updated by setting Text and
    /// then calling Reset, as every label update in this class does.
    /// </summary>
    public void AddQuantity(int amount)
    {
        quantity += amount;
        gameObject.GetComponentInChildren<CustomText>().Text = quantity.ToString();
        gameObject.GetComponentInChildren<CustomText>().Reset();
    }
    // return amount remaining of request
    public int RemoveQuantity(int amount)
    {
        int remaining = amount;
        if (quantity >= amount)
        {
            quantity -= amount;
            if (quantity <= 0)
            {
                Name = "empty";
                used = false;
                sprt.GetComponent<SpriteRenderer>().sprite = null;
                gameObject.GetComponentInChildren<CustomText>().Text = " ";
                gameObject.GetComponentInChildren<CustomText>().Reset();
            }
            else { 
                gameObject.GetComponentInChildren<CustomText>().Text= quantity.ToString();
                gameObject.GetComponentInChildren<CustomText>().Reset();
            }
            remaining = 0;
        }else {
            remaining -= quantity;
            quantity = 0;
            Name = "empty";
            used = false;
            sprt.GetComponent<SpriteRenderer>().sprite = null;
            gameObject.GetComponentInChildren<CustomText>().Text = quantity.ToString();
            gameObject.GetComponentInChildren<CustomText>().Reset();
        }
        return remaining;
    }
    // return amount remaining of request
    public int HasQuantity(int amount)
    {
        int remaining = amount;
        if (quantity >= amount)
        {

            remaining = 0;
        }
        else
        {
            remaining -= quantity;
        }
        return remaining;
    }

    /// <summary>
    /// Copies only Name, quantity and the detail entries; the sprite and the scene references are
    /// not copied.
    /// </summary>
    public ItemSlot Copy() {
        ItemSlot copy = new ItemSlot();
        copy.Name = Name;
        copy.quantity = quantity;
        foreach(KeyValuePair<string,string> kr in detail) {
            copy.AddDetail(kr.Key, kr.Value);
        }

        return copy;
    }

    /// <summary>
    /// Because this branch runs only when the names differ, AddItem either fills an empty slot or
    /// replaces the stack and sends the old one to the inventory. With a matching name, SetItemInfo
    /// sets the count outright instead of adding to it.
    /// </summary>
    public void SetItemSlot( string n, int qt ) {
        if (inv == null)
        {
            inv = GameObject.Find("container").GetComponent<InventorySquares>();
        }
        if (n != Name)
        {
            GameItem item = library.GetItemByName(n);
            Sprite sp = null;
            if (item != null) {
                sp   = item.InventoryImage;
            }
            AddItem(n, qt, sp);
        }
        else
        {
            SetItemInfo(n, qt);
        }

        
        
    }

    /// <summary>
    /// Three cases: an empty slot takes the stack, a matching name adds to the count, and a
    /// different name replaces the stack and sends the old one to the inventory. With a null sprite
    /// the stack is left untouched and only the tint below is applied.
    /// </summary>
    public void AddItem(string ItemName, int qt, Sprite sp)
    {
        if (sp != null)
        {
            if (Name == "empty")
            {
                detail = new Dictionary<string, string>();
                Name = ItemName;
                quantity = qt;
                sprt.GetComponent<SpriteRenderer>().sprite = sp;

                used = true;
            }
            else if (Name == ItemName)
            {
                quantity += qt;
            }
            else
            { // different stack in slot: put the old stack back into the inventory
                // The old stack is saved before being overwritten; inv must already be set, which
                // happens in Start, SetItemSlot or SetItemInfo.
                string oldName = Name;
                int oldQuantity = quantity;
                Name = ItemName;
                quantity = qt;
                sprt.GetComponent<SpriteRenderer>().sprite = sp;

                used = true;

                inv.AddItem(oldName, oldQuantity);

            }
            gameObject.GetComponentInChildren<CustomText>().Text = quantity.ToString();
            gameObject.GetComponentInChildren<CustomText>().Reset();
        }
        // The tint is applied even when sp is null, and is left unchanged for names the library
        // does not know.
        GameItem item = library.GetItemByName(ItemName);
        if (item != null) {
            if (item.ColorOver) {
                sprt.GetComponent<SpriteRenderer>().color = item.Color;
            }else {
                sprt.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            } 
        }
          
    }

    /// <summary>
    /// Sets an absolute count. An empty slot goes through AddItem, using InventoryImage with
    /// MagneticImage as the fallback; an unknown item or a qt of 0 or less clears the slot.
    /// </summary>
    public void SetItemInfo(string ItemName, int qt, bool forceUpdate = false)
    {
        if (inv == null) {
            inv = GameObject.Find("container").GetComponent<InventorySquares>();
        }
        if (library == null) {
            library = FindObjectOfType<ItemLibrary>();
        }

        if (Name == "empty")
        {
            GameItem item =  library.GetItemByName(ItemName);
            Sprite sp = null;
            if (item != null   && qt > 0)
            {
                sp = item.InventoryImage;
                if (item.InventoryImage == null)
                {
                    sp = item.MagneticImage;
                }
                AddItem(ItemName,qt,sp);

            }
            else {
                Name = "empty";
                quantity = 0;
                gameObject.GetComponentInChildren<CustomText>().Text = quantity.ToString();
                gameObject.GetComponentInChildren<CustomText>().Reset();
                sprt.GetComponent<SpriteRenderer>().sprite = null;
            }
        }
        else
        if (qt > 0)
        { 
            // An occupied slot keeps its current sprite here even if the name changes; forceUpdate
            // is what reloads the sprite.
            Name = ItemName;
            quantity = qt;

            gameObject.GetComponentInChildren<CustomText>().Text = quantity.ToString();
            gameObject.GetComponentInChildren<CustomText>().Reset();

        }
        else
        {
            Name = "empty";
            quantity = 0;
            gameObject.GetComponentInChildren<CustomText>().Text = quantity.ToString();
            gameObject.GetComponentInChildren<CustomText>().Reset();
            sprt.GetComponent<SpriteRenderer>().sprite = null;

        }
        // Resolves the sprite again from ItemName; an unknown item or a qt of 0 or less clears the
        // slot.
        if (forceUpdate) {
            GameItem item = library.GetItemByName(ItemName);
            Sprite sp = null;
            if (item != null && qt > 0)
            {
                sp = item.InventoryImage;
                if (item.InventoryImage == null)
                {
                    sp = item.MagneticImage;
                }
                sprt.GetComponent<SpriteRenderer>().sprite = sp;
            }
            else
            {
                Name = "empty";
                quantity = 0;
                gameObject.GetComponentInChildren<CustomText>().Text = quantity.ToString();
                gameObject.GetComponentInChildren<CustomText>().Reset();
                sprt.GetComponent<SpriteRenderer>().sprite = null;
            }
        }

    }

    /// <summary>
    /// Converts 0–255 channels to Unity's 0–1 range: (255, 128, 0, 255) gives about (1, 0.502, 0,
    /// 1).
    /// </summary>
    public Color FromValue(int r, int g, int b, int a) {
        return new Color(r/255f,g/255f,b/255f,a/255f);
    }

    public void OnMouseDown()
    {
        
    }
    /// <summary>
    /// The first value for a key is kept and later duplicates are ignored.
    /// </summary>
    public void AddDetail( string key, string value ) {
        if ( !detail.ContainsKey(key) ) {
            detail.Add(key, value);
        
        }
    }

    /// <summary>
    /// A null or empty array accepts every item, because Update skips the filter check in that
    /// case.
    /// </summary>
    public  string[] ItemFilters;
    public bool filterBlock = false;
    notifyMessage notify;


    /// <summary>
    /// Sets capture and mouseOver on every call. Below y 3, once tmk allows it, shows the item's
    /// library DisplayName, or the raw Name when that is "empty", and then waits 2.25 s before
    /// showing it again.
    /// </summary>
    public void OnMouseOver()
    {

        mouseI.capture = true;
        mouseOver = true;
        if(this.transform.position.y < 3) { 
       
    
            if (   mouseOver && Name != "empty" && tmk.CheckStatus() ) {
            string messag = Name;
            string label = library.GetItemByName(Name).DisplayName;
            if(label != "empty" )
                {
                    messag = label;
                }
            GameObject.Find("InfoText").GetComponent<InfoText>().SetText(messag);

            tmk.Start(2.25f); // seconds to display status, then nothing
        }
        // The count label is written once, on the first hover.
        if (firstenter) {

             
            gameObject.GetComponentInChildren<CustomText>().Text = quantity.ToString();
            gameObject.GetComponentInChildren<CustomText>().Reset();
            firstenter = false;
        }

            GameObject child = gameObject.transform.Find("c2").gameObject;
            child.transform.localPosition = new Vector3(0, 0, 0);

        }
    }
    /// <summary>
    /// Moves "c2" back only for slots below y 3, mirroring OnMouseOver, and always releases
    /// capture.
    /// </summary>
    public void OnMouseExit()
    {
        mouseOver = false;

        if(this.transform.position.y < 3) {
            GameObject child = gameObject.transform.Find("c2").gameObject;
            child.transform.localPosition = new Vector3(0, 200, 0);

        }
        mouseI.capture = false;
    }

}
