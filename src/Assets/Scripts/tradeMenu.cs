/*
 * Runs the dock trade screen: on Start it takes the merchant stored on the tradeShipDock,
 * generating one if there is none, and shows its stock in two four-slot pages of SaleItem widgets.
 * A merchant is built by picking one of six types, copying a slice of the listedDetails table into
 * buy and sell lists and rolling each entry's price and quantity. Buying charges the inventory and
 * drops a crate near the tower; selling takes items from the inventory and spawns gold, silver and
 * copper coins worth the total. The page offsets begin and beginSell are clamped to Count − 4
 * after paging or removals.
 */
using System.Collections.Generic;
using UnityEngine;
using AdvancedRPG;

public class tradeMenu : MonoBehaviour {
    /// <summary>
    /// One tradeable entry: Cost and Qty hold the rolled price and stock, while the Min and Max
    /// pairs are the bounds they are rolled from.
    /// </summary>
    public class ItemDetails {
        public string ItemName { get; set; }
        public int Cost { get; set; }
        public int CostMin { get; set; }
        public int CostMax { get; set; }
        public int Qty { get; set; }
        public int QtyMin { get; set; }
        public int QtyMax { get; set; }
        /// <summary>
        /// Returns a new entry with the same values, so rolling prices and changing stock on a
        /// merchant never alters the shared listedDetails template.
        /// </summary>
        public ItemDetails Copy() {
            return new ItemDetails {
                ItemName = this.ItemName,
                Cost = this.Cost,
                CostMax = this.CostMax,
                CostMin = this.CostMin,
                Qty = this.Qty,
                QtyMax = this.QtyMax,
                QtyMin = this.QtyMin
            };
        }
    }
    

    /// <summary>
    /// The player buys from BuyList and sells to SellList; each list holds copies owned by this
    /// merchant alone.
    /// </summary>
    public class SpaceMerchant {
        public string MerchName { get; set; }
        public string MerchType { get; set; }
        public List<ItemDetails> BuyList = new List<ItemDetails>();
        public List<ItemDetails> SellList = new List<ItemDetails>();

        public SpaceMerchant() {
            BuyList = new List<ItemDetails>();
            SellList = new List<ItemDetails>();
        }
    }
    /// <summary>
    /// Template table laid out as blocks indexed by CreateMerchant: minerals 0–10, fish and drinks
    /// from 11, brewery 25–31, produce 33–42, parts 44–51 and wood 53–60, with fuel entries at 0,
    /// 11, 24, 32, 43 and 52; the ranges in CreateMerchant depend on these positions.
    /// </summary>
    public ItemDetails[] listedDetails = new ItemDetails[61]{
        new ItemDetails {ItemName = "fuel", Cost = 0, CostMin =  12, CostMax = 40, Qty = 0, QtyMin = 1, QtyMax = 20},
        new ItemDetails {ItemName = "ironore", Cost = 0, CostMin =  3, CostMax = 8, Qty = 0, QtyMin = 5, QtyMax = 55},
        new ItemDetails {ItemName = "orecopper", Cost = 0, CostMin =  5, CostMax = 12, Qty = 0, QtyMin = 5, QtyMax = 40},
        new ItemDetails {ItemName = "oresilver", Cost = 0, CostMin =  40, CostMax = 90, Qty = 0, QtyMin = 1, QtyMax = 25},
        new ItemDetails {ItemName = "oretin", Cost = 0, CostMin =  3, CostMax = 10, Qty = 0, QtyMin = 1, QtyMax = 35},
        new ItemDetails {ItemName = "oregold", Cost = 0, CostMin =  320, CostMax = 500, Qty = 0, QtyMin = 1, QtyMax = 15},
        new ItemDetails {ItemName = "ironbar", Cost = 0, CostMin =  6, CostMax = 16, Qty = 0, QtyMin = 5, QtyMax = 35},
        new ItemDetails {ItemName = "tinbar", Cost = 0, CostMin =  6, CostMax = 20, Qty = 0, QtyMin = 3, QtyMax = 20},
        new ItemDetails {ItemName = "copperbar", Cost = 0, CostMin =  8, CostMax = 20, Qty = 0, QtyMin = 5, QtyMax = 20},
        new ItemDetails {ItemName = "silverbar", Cost = 0, CostMin =  55, CostMax = 120, Qty = 0, QtyMin = 1, QtyMax = 15},
        new ItemDetails {ItemName = "goldbar", Cost = 0, CostMin =  400, CostMax = 750, Qty = 0, QtyMin = 1, QtyMax = 10},
        new ItemDetails {ItemName = "fuel", Cost = 0, CostMin =  12, CostMax = 40, Qty = 0, QtyMin = 1, QtyMax = 20},

        new ItemDetails {ItemName = "fishtuna", Cost = 0, CostMin =  200, CostMax = 450, Qty = 0, QtyMin = 1, QtyMax = 10},
        new ItemDetails {ItemName = "fishtrout", Cost = 0, CostMin =  120, CostMax = 240, Qty = 0, QtyMin = 1, QtyMax = 10},
        new ItemDetails {ItemName = "fishsnapper", Cost = 0, CostMin =  120, CostMax = 300, Qty = 0, QtyMin = 1, QtyMax = 10},
        new ItemDetails {ItemName = "fishcod", Cost = 0, CostMin =  90, CostMax = 150, Qty = 0, QtyMin = 1, QtyMax = 20},
        new ItemDetails {ItemName = "fishmackerel", Cost = 0, CostMin =  100, CostMax = 180, Qty = 0, QtyMin = 1, QtyMax = 15},
        new ItemDetails {ItemName = "fishpleb", Cost = 0, CostMin =  80, CostMax = 140, Qty = 0, QtyMin = 1, QtyMax = 15},
        new ItemDetails {ItemName = "fishsad", Cost = 0, CostMin =  50, CostMax = 90, Qty = 0, QtyMin = 10, QtyMax = 45},
        new ItemDetails {ItemName = "fishperch", Cost = 0, CostMin =  70, CostMax = 120, Qty = 0, QtyMin = 5, QtyMax = 20},
        new ItemDetails {ItemName = "fishpike", Cost = 0, CostMin =  150, CostMax = 400, Qty = 0, QtyMin = 1, QtyMax = 10},
        new ItemDetails {ItemName = "flower", Cost = 0, CostMin =  20, CostMax = 90, Qty = 0, QtyMin = 10, QtyMax = 30},
        new ItemDetails {ItemName = "flower1", Cost = 0, CostMin =  30, CostMax = 90, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "gin", Cost = 0, CostMin =  120, CostMax = 200, Qty = 0, QtyMin = 1, QtyMax = 15},
        new ItemDetails {ItemName = "fuel", Cost = 0, CostMin =  12, CostMax = 40, Qty = 0, QtyMin = 1, QtyMax = 20},
        new ItemDetails {ItemName = "beer", Cost = 0, CostMin =  20, CostMax = 90, Qty = 0, QtyMin = 10, QtyMax = 30},
        new ItemDetails {ItemName = "vodka", Cost = 0, CostMin =  40, CostMax = 90, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "tequila", Cost = 0, CostMin =  90, CostMax = 150, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "gin", Cost = 0, CostMin =  120, CostMax = 200, Qty = 0, QtyMin = 1, QtyMax = 15},
        new ItemDetails {ItemName = "bottleempty", Cost = 0, CostMin =  5, CostMax = 12, Qty = 0, QtyMin = 10, QtyMax = 50},
        new ItemDetails {ItemName = "juniperberry", Cost = 0, CostMin =  12, CostMax = 25, Qty = 0, QtyMin = 10, QtyMax = 30},
        new ItemDetails {ItemName = "agaveleaf", Cost = 0, CostMin =  5, CostMax = 15, Qty = 0, QtyMin = 10, QtyMax = 45},
        new ItemDetails {ItemName = "fuel", Cost = 0, CostMin =  12, CostMax = 40, Qty = 0, QtyMin = 1, QtyMax = 20},

        new ItemDetails {ItemName = "corn", Cost = 0, CostMin =  3, CostMax = 8, Qty = 0, QtyMin = 20, QtyMax = 50},
        new ItemDetails {ItemName = "wheat", Cost = 0, CostMin =  3, CostMax = 5, Qty = 0, QtyMin = 20, QtyMax = 60},
        new ItemDetails {ItemName = "coconut", Cost = 0, CostMin =  10, CostMax = 20, Qty = 0, QtyMin = 5, QtyMax = 20},
        new ItemDetails {ItemName = "pepper", Cost = 0, CostMin =  12, CostMax = 35, Qty = 0, QtyMin = 5, QtyMax = 20},
        new ItemDetails {ItemName = "beet", Cost = 0, CostMin =  3, CostMax = 8, Qty = 0, QtyMin = 10, QtyMax = 30},
        new ItemDetails {ItemName = "berry", Cost = 0, CostMin =  5, CostMax = 10, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "cactuspear", Cost = 0, CostMin =  12, CostMax = 20, Qty = 0, QtyMin = 10, QtyMax = 30},
        new ItemDetails {ItemName = "apple", Cost = 0, CostMin =  12, CostMax = 20, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "mushroommorrel", Cost = 0, CostMin =  90, CostMax = 150, Qty = 0, QtyMin = 5, QtyMax = 15},
        new ItemDetails {ItemName = "mushroomredcap", Cost = 0, CostMin =  50, CostMax = 120, Qty = 0, QtyMin = 5, QtyMax = 20},
        new ItemDetails {ItemName = "fuel", Cost = 0, CostMin =  12, CostMax = 40, Qty = 0, QtyMin = 1, QtyMax = 20},
        
        new ItemDetails {ItemName = "engine", Cost = 0, CostMin =  850, CostMax = 990, Qty = 0, QtyMin = 1, QtyMax = 3},
        new ItemDetails {ItemName = "shipcockpit", Cost = 0, CostMin =  200, CostMax = 450, Qty = 0, QtyMin = 1, QtyMax = 10},
        new ItemDetails {ItemName = "shipbody", Cost = 0, CostMin =  450, CostMax = 650, Qty = 0, QtyMin = 1, QtyMax = 5},
        new ItemDetails {ItemName = "radio", Cost = 0, CostMin =  120, CostMax = 250, Qty = 0, QtyMin = 1, QtyMax = 10},
        new ItemDetails {ItemName = "computer", Cost = 0, CostMin =  350, CostMax = 550, Qty = 0, QtyMin = 1, QtyMax = 3},
        new ItemDetails {ItemName = "glass", Cost = 0, CostMin =  8, CostMax = 20, Qty = 0, QtyMin = 10, QtyMax = 45},
        new ItemDetails {ItemName = "copperwire", Cost = 0, CostMin =  12, CostMax = 35, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "steelplate", Cost = 0, CostMin =  20, CostMax = 40, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "fuel", Cost = 0, CostMin =  12, CostMax = 40, Qty = 0, QtyMin = 1, QtyMax = 20},
        
        new ItemDetails {ItemName = "wood", Cost = 0, CostMin =  8, CostMax = 15, Qty = 0, QtyMin = 20, QtyMax = 40},
        new ItemDetails {ItemName = "boards", Cost = 0, CostMin = 12, CostMax = 25, Qty = 0, QtyMin = 10, QtyMax = 40},
        new ItemDetails {ItemName = "acorn", Cost = 0, CostMin =  8, CostMax = 15, Qty = 0, QtyMin = 10, QtyMax = 30},
        new ItemDetails {ItemName = "cedarseed", Cost = 0, CostMin =  8, CostMax = 20, Qty = 0, QtyMin = 10, QtyMax = 45},
        new ItemDetails {ItemName = "cottoncandy", Cost = 0, CostMin =  12, CostMax = 25, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "apple", Cost = 0, CostMin =  12, CostMax = 20, Qty = 0, QtyMin = 10, QtyMax = 20},
        new ItemDetails {ItemName = "coconut", Cost = 0, CostMin =  10, CostMax = 20, Qty = 0, QtyMin = 5, QtyMax = 20},
        new ItemDetails {ItemName = "juniperberry", Cost = 0, CostMin =  12, CostMax = 25, Qty = 0, QtyMin = 10, QtyMax = 30}
    };

    /// <summary>
    /// The four buy-page widgets, filled from BuyList[begin] through BuyList[begin + 3].
    /// </summary>
    public SaleItem b1;
    public SaleItem b2;
    public SaleItem b3;
    public SaleItem b4;
    /// <summary>
    /// The four sell-page widgets, filled from SellList[beginSell] through SellList[beginSell + 3].
    /// </summary>
    public SaleItem s1;
    public SaleItem s2;
    public SaleItem s3;
    public SaleItem s4;

    /// <summary>
    /// Spawn point for bought crates and for the coins paid out on a sale.
    /// </summary>
    public GameObject tower;
    public GameObject package;
    InventorySquares inventory;
    ItemLibrary library;

    SpaceMerchant merchant;
    /// <summary>
    /// Index of the first item shown on the buy page; beginSell does the same for the sell page.
    /// </summary>
    int begin = 0;
    int beginSell = 0;
    // Start is called before the first frame update
    void Start() {
        library = FindObjectOfType<ItemLibrary>();
        inventory = FindObjectOfType<InventorySquares>();
        tradeShipDock tsd = FindObjectOfType<tradeShipDock>();

        // The merchant lives on the dock rather than here, so reopening the menu during one visit
        // shows the same stock; the dock clears it when the ship leaves, so the next visit gets a
        // new one.
        if (tsd.merchantInfo == null) {
            tsd.merchantInfo = CreateMerchant();
        }
        SetMerchant(tsd.merchantInfo);
    }

    // Update is called once per frame
    void Update() {

    }
    public string MerchantType() {
        string[] types = new string[6]{"Resource", "Fish", "Parts", "Produce", "Brewery", "Wood"};
        // Random.Range with int arguments excludes the maximum, so 0..5 is drawn and each of the
        // six types is equally likely.
        return types[Random.Range(0, types.Length)];
    }
    /// <summary>
    /// Builds a random merchant by copying a slice of listedDetails into each list and rolling
    /// prices and quantities per entry.
    /// </summary>
    public SpaceMerchant CreateMerchant() {
        SpaceMerchant temp = new SpaceMerchant();
        temp.MerchType = MerchantType();
        temp.MerchName = "Not Named";
        // These starting values are replaced in every branch, since MerchantType only returns one
        // of the six names tested below.
        int start = 1; int end = 11; int bstart = 0; int bend = 11;
        //minerals
        if (temp.MerchType == "Resource") {
            // The buy range starts one entry after the sell range, so the first entry of each
            // block can be sold to the merchant but is not offered for purchase; for Resource,
            // Fish and Parts that entry is fuel. Every range holds at least seven entries, so both
            // four-slot pages can be filled at offset 0.
            start = 0; end = 11; bstart = 1; bend = 11;
        } else if (temp.MerchType == "Fish") {
            //fish
            start = 11; end = 24; bstart = 12; bend = 24;
        } else if (temp.MerchType == "Parts") {
            //parts
            start = 43; end = 52; bstart = 44; bend = 52;
        } else if (temp.MerchType == "Produce") {
            //produce
            start = 33; end = 43; bstart = 34; bend = 43;
        } else if (temp.MerchType == "Brewery") {
            //brewery
            start = 25; end = 32; bstart = 26; bend = 32;
        } else if (temp.MerchType == "Wood") {
            //wood
            start = 53; end = 61; bstart = 54; bend = 61;
        }

        // end and bend are exclusive; Fish, for example, buys from entries 12–23 (12 items) and
        // sells to entries 11–23 (13 items).
        for (int i = bstart; i < bend; i++) {
            temp.BuyList.Add(listedDetails[i].Copy());
        }
        for (int i = start; i < end; i++) {
            temp.SellList.Add(listedDetails[i].Copy());
        }
        foreach (ItemDetails id in temp.BuyList) {
            // The merchant charges 20% above a rolled base: fuel's 12–39 roll becomes 14–46, and a
            // roll of 20 gives 24. The cast truncates, and the int Range excludes CostMax and
            // QtyMax.
            id.Cost = (int)(Random.Range(id.CostMin, id.CostMax) * 1.2f);
            id.Qty = Random.Range(id.QtyMin, id.QtyMax);
        }
        foreach (ItemDetails id in temp.SellList) {
            // The merchant pays 80% of a rolled base, so the same roll of 20 pays 16 per unit;
            // quantity here is how many the merchant will take.
            id.Cost = (int)(Random.Range(id.CostMin, id.CostMax) *0.8f);
            id.Qty = Random.Range(id.QtyMin, id.QtyMax);
        }

        return temp;
    }
    /// <summary>
    /// buyPage picks which list to page; direct true moves forward four items and false moves back
    /// four. Forward is clamped to Count − 4 so the last page stays full: with 10 items, begin 4
    /// goes to 8 and is clamped to 6, showing entries 6–9.
    /// </summary>
    public void SetPage(bool buyPage, bool direct) {
        if (buyPage) {
            if (!direct) {
                begin -= 4;
                if (begin < 0) begin = 0;
            } else {
                begin += 4;
                if (begin > merchant.BuyList.Count - 4) begin = merchant.BuyList.Count-4;
            }
        } else {
            if (!direct) {
                beginSell -= 4;
                if (beginSell < 0) beginSell = 0;
            } else {
                beginSell += 4;
                if (beginSell > merchant.SellList.Count - 4) beginSell = merchant.SellList.Count - 4;
            }
        }
        // Both pages are redrawn even though only one offset changed.
        SetMenu(begin, true);
        SetMenu(beginSell, false);
    }
    /// <summary>
    /// Needs the b and s widgets assigned, since both pages are drawn right away at the current
    /// offsets.
    /// </summary>
    public void SetMerchant(SpaceMerchant spm) {
        merchant = spm;
        Debug.Log(merchant.MerchType);
        SetMenu(begin, true);
        SetMenu(beginSell, false);
    }
    /// <summary>
    /// Reads four consecutive entries from Begin, so the chosen list must hold at least Begin + 4
    /// items.
    /// </summary>
    public void SetMenu(int Begin, bool BuyMenu) {
        if (BuyMenu) {
            SetItem(b1, merchant.BuyList[Begin], true);
            SetItem(b2, merchant.BuyList[Begin + 1], true);
            SetItem(b3, merchant.BuyList[Begin + 2], true);
            SetItem(b4, merchant.BuyList[Begin + 3], true);
        } else {
            SetItem(s1, merchant.SellList[Begin], false);
            SetItem(s2, merchant.SellList[Begin + 1], false);
            SetItem(s3, merchant.SellList[Begin + 2], false);
            SetItem(s4, merchant.SellList[Begin+3], false);
        }
    }
    /// <summary>
    /// Spawns a crate of the named item near the tower for the player to collect; an item name the
    /// library doesn't know spawns nothing.
    /// </summary>
    public void DropItem(string Item, int qty) {
        GameItem gi = library.GetItemByName(Item);
        if (gi != null) {
            // The magnetic image is preferred and the inventory image used only when it is
            // missing; the tint stays white unless the item sets ColorOver.
            Sprite itemImg = gi.MagneticImage;
            if (itemImg == null) {
                itemImg = gi.InventoryImage;
            }
            Color color = new Color(1, 1, 1);
            if (gi.ColorOver) color = gi.Color;
            // The crate lands within 0.4 units either side of the tower on x and 0.4 in front of
            // it on z, so several purchases don't stack exactly.
            GameObject crate = Instantiate(package, tower.transform.position + new Vector3(Random.Range(-0.4f, 0.4f), 0, -0.4f), package.transform.rotation);
            crate.transform.parent = GameObject.Find("Buildings").transform;
            SpriteRenderer sr = crate.transform.Find("image").GetComponent<SpriteRenderer>();
            if (sr != null) {
                sr.color = color;
                sr.sprite = itemImg;
            }
            // The crate's clickHarvest gets one-element name and quantity arrays, so harvesting it
            // yields the whole purchase as one stack.
            clickHarvest ch = crate.GetComponent<clickHarvest>();
            if (ch != null) {
                ch.ItemName = new string[] { Item };
                ch.quantity = new int[] { qty };
            }
        }
    }
    /// <summary>
    /// Looks up the first BuyList entry with this name; the loop breaks right after it, whether or
    /// not the charge succeeds, so the list is not touched again during enumeration.
    /// </summary>
    public void Buy(string ItemName, int qty) {
        foreach (ItemDetails id in merchant.BuyList) {
            if (id.ItemName == ItemName) {
                // The total is price times quantity, for example 24 × 3 = 72; stock drops and the
                // crate spawns only when chargeAmount returns true.
                if (inventory.chargeAmount(id.Cost * qty)) {
                    id.Qty = id.Qty - qty;
                    DropItem(ItemName,qty);
                    // The entry is dropped when its stock reaches exactly zero, and begin is
                    // pulled back so the page still ends at the last item.
                    if (id.Qty == 0) {
                        merchant.BuyList.Remove(id);
                        if (begin > merchant.BuyList.Count - 4) begin = merchant.BuyList.Count - 4;
                    }
                    SetMenu(begin, true);
                    
                }
                break;
            }
        }
    }
    /// <summary>
    /// Sells up to qty of an item the player holds to the first matching SellList entry and pays
    /// out in coins; notify false suppresses the shortage message.
    /// </summary>
    public void Sell(string ItemName, int qty, bool notify = true) {
        if (inventory.HasItem(ItemName, qty)) {
            Debug.Log(ItemName + " " + qty);
            Debug.Log(merchant.SellList.Count);
            foreach (ItemDetails id in merchant.SellList) {
                Debug.Log(id.ItemName);
                if (id.ItemName == ItemName) {
                    Debug.Log(id.Qty);
                    // The sale is capped at the merchant's remaining demand: offering 10 when Qty
                    // is 6 sells 6, removes 6 from the inventory and empties the entry.
                    if (qty > id.Qty) qty = id.Qty;
                    id.Qty = id.Qty - qty;
                    if (id.Qty == 0) {
                        merchant.SellList.Remove(id);
                        // id stays usable after removal, so the payout below still uses this
                        // entry's price; the method returns right after, so the loop never
                        // continues over the changed list.
                        if (beginSell > merchant.SellList.Count - 4) beginSell = merchant.SellList.Count - 4;
                    }
                    inventory.RemoveItem(ItemName, qty);
                    int total = id.Cost * qty;
                    Debug.Log(total);

                    // Splits the total into 100-unit gold, 10-unit silver and 1-unit copper coins:
                    // 347 gives 3 gold, (347 − 300) / 10 = 4 silver and 347 − 340 = 7 copper. Only
                    // denominations with a nonzero count are spawned at the tower.
                    int g = total / 100;
                    int s = (total - g * 100)/10;
                    int c = (total - (s * 10 + g * 100));
                    if (g > 0) {
                        GameObject go = inventory.GetMagneticItem("goldcoin", g);
                        Instantiate(go, tower.transform.position,go.transform.rotation);
                    }
                    if (s > 0) {
                        GameObject so = inventory.GetMagneticItem("silvercoin", s);
                        Instantiate(so, tower.transform.position, so.transform.rotation);
                    }
                    if (c > 0) {
                        GameObject co = inventory.GetMagneticItem("coppercoin", c);
                        Instantiate(co, tower.transform.position, co.transform.rotation);
                    }

                    SetMenu(beginSell, false);
                    return;
                }
            }

        } else if(notify) {
            notifyMessage nm = FindObjectOfType<notifyMessage>();
            nm.CreateMessage("Not Enough Item in inventory! ", -1f);
        }
    }
    /// <summary>
    /// Offers every inventory stack to the merchant with notify off, so stacks the merchant doesn't
    /// want are skipped without messages.
    /// </summary>
    public void SellInventory() {
        foreach (InventorySquares.Item item in inventory.GetInventory()) {
            Sell(item.item, item.qty, false);
        }
    }
    /// <summary>
    /// Copies an entry into a widget: stock becomes the quantity limit, and the price is split into
    /// gold, silver and copper digits the same way Sell splits a payout, so 124 shows 1, 2, 4.
    /// </summary>
    public void SetItem(SaleItem si, ItemDetails id, bool buy) {
        si.buy = buy;
        si.maxQ = id.Qty;
        si.item = id.ItemName;
        int g = id.Cost / 100;
        int s = (id.Cost - g * 100) / 10;
        int c = (id.Cost - (s * 10 + g * 100));
        si.costG = g;
        si.costS = s;
        si.costC = c;
        if (si != null) { si.adjust(); }
        si.Reset();

    }
}
