/*
 * Lets the player click a plant or contraption to get items. A click only acts when the cursor
 * item is "empty" and any CropGrow on the object is fully grown. If ingredient lists are set, the
 * click checks ingredients and research, charges the cost and drops quantity copies of item near
 * the "Wheel" object. Otherwise it harvests: it drops items around this object, then runs
 * harvestPlant, which destroys or resets the plant by objName. Update shares the quantity field
 * and runs the regrowth timer, which brings quantity back to 4 once grow passes growMax.
 */
using UnityEngine;

public class harvestOnClick : MonoBehaviour {
    public GameObject item;
    public GameObject Replace;
    GameObject wheel;
    /// <summary>
    /// Positive values are items ready to drop. 0 makes Update start regrowth, -100 marks regrowing
    /// and blocks harvesting, and -1 drops nothing from the harvest loop.
    /// </summary>
    public int quantity;
    public bool AlwaysGet;
    public float grow;
    public string[] ingredList;
    public int[] qtyList;
    public string[] requiredTech;
    bool started;
    RotateAround arms;
    CodeSource cs;
    public string ItemName = "";
    public string objName = "Berry";
    /// <summary>
    /// A value of -1 skips the distance check to the Wheel.
    /// </summary>
    public float Dist = 1.6f;
    public float growMax = 250;
    /// <summary>
    /// Timer for regrowth. Update stops it on the first frame and restarts it for each growth tick.
    /// </summary>
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    void Start () {
        cs = GameObject.Find("CodeSource").GetComponent<CodeSource> ();
    }
    void OnMouseDown() {
        // Acts only while the cursor holds nothing.
        if (cs.GetMi().ItemName == "empty") {
            CropGrow crop = gameObject.GetComponent<CropGrow>();
            if (crop != null) {
                if (crop.crnt < crop.max) {
                    Debug.Log("cg.crnt");
                    return;
                }
            }
            // The item comes from the inventory's magnetic lookup first. A scene object named
            // ItemName is the fallback.
            if (item == null || AlwaysGet) {
                item = cs.GetInv().GetMagneticItem(ItemName, 1);
            }
            if (item == null) {
                item = GameObject.Find(ItemName);
            }
            Vector3 dropLoc = new Vector3(0, 0, 0);
            arms = GameObject.Find("roboProp").GetComponent<RotateAround>();
            // Any ingredient or quantity entry makes this a crafting click instead of a harvest.
            if (qtyList.Length + ingredList.Length > 0) {
                if (meetsReq(true)) {
                    chargeCost();
                    dropLoc = new Vector3(1, 1, 0);
                    for(int i=0;i<quantity;i++){
                        // Each copy sits 0.01 higher than the last: with quantity 3 the offsets
                        // from the Wheel are y 1, 1.01 and 1.02.
                        Instantiate(item, wheel.transform.position + dropLoc, item.transform.rotation);  //drop item
                        dropLoc.y += 0.01f;
                    }
                    ani();
                }
                else {
                    showNotify();
                }
            }
            else if (quantity != 0 && quantity != -100 && arms.action == "waiting" && arms.action2 == "waiting") {
                if (Vector3.Distance(transform.position, wheel.transform.position) < Dist || Dist == -1) {
                    if (quantity == -1) {
                        dropLoc = new Vector3(1, 1, -1);
                        // With quantity -1 and Dist -1, one objName is taken from the inventory
                        // for each single item dropped, and nothing happens if it is missing.
                        if (Dist == -1) {
                            if (cs.GetInv().HasItem(objName, 1)) {
                                Instantiate(item, wheel.transform.position + dropLoc, item.transform.rotation);  //drop item
                                cs.GetInv().RemoveItem(objName, 1);
                                ani();
                            }
                            else {
                                showNotify(true);
                                return;
                            }
                        }
                    }
                    for (int i = 0; i < quantity; i++) {
                        if (i == 0) {
                            ani();
                        }
                        // The offset rises before each spawn: with quantity 4 the items appear at
                        // y 0.2, 0.4, 0.6 and 0.8 above this object.
                        dropLoc.y += 0.2f;
                        if (item == null || AlwaysGet) {
                            item = cs.GetInv().GetMagneticItem(ItemName, 1);
                        }
                        Instantiate(item, transform.position + dropLoc, item.transform.rotation);  //drop item
                    }
                    // Only positive counts are zeroed, which lets Update begin regrowth. A value
                    // of -1 is kept.
                    if(quantity>0){
                        quantity = 0;
                    }
                    cs.GetMi().SetCursor("n");
                    harvestPlant();
                    if (Replace != null) {
                        // The replacement is parented under "Folliage". The original is destroyed
                        // after 0.1 seconds.
                        Instantiate(Replace, transform.position, Replace.transform.rotation).transform.parent = GameObject.Find("Folliage").transform;
                        Destroy(gameObject,.1f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Agave removes its parent object. Pepper, cactuspear, coconut and Berry keep the object, set
    /// one item ready and reset their CropGrow.
    /// </summary>
    public void harvestPlant() {
        if (objName == "Agave") {
            Destroy(gameObject.transform.parent.gameObject);
        }
        if (objName == "Corn") {
            Destroy(gameObject);
        }
        if (objName == "Wheat") {
            Destroy(gameObject);
        }
        if (objName == "nectarplant") {
            Destroy(gameObject);
        }
        if (objName == "Morrel") {
            Destroy(gameObject);
        }
        if (objName == "DeathCap") {
            Destroy(gameObject);
        }
        if (objName == "RedCap") {
            GameObject dust = cs.GetInv().GetMagneticItem("fairydust", 1);
            for (int i = 0; i < 5; i++) {
                // Random.Range with ints excludes the maximum, so each of the five rolls succeeds
                // for 851..999, a 149 in 1000 chance.
                if (Random.Range(0, 1000) > 850) {
                    Instantiate(dust, transform.position + new Vector3(0, .05f, 0), dust.transform.rotation);
                }
            }
            Destroy(gameObject);
        }
        if (objName == "beet") {
            Destroy(gameObject);
        }
        if (objName == "tumbleweed") {
            Destroy(gameObject);
        }
        if (objName == "bee") {
            Destroy(gameObject);
        }
        if (objName == "pepper") {
            quantity = 1;
            gameObject.GetComponent<CropGrow>().Reset(25);
        }
        if (objName == "cactuspear") {
            quantity = 1;
            gameObject.GetComponent<CropGrow>().Reset(60);
        }
        if (objName == "coconut") {
            quantity = 1;
            gameObject.GetComponent<CropGrow>().Reset(60);
        }
        if (objName == "Berry") {
            quantity = 1;
            gameObject.GetComponent<CropGrow>().Reset(40, 0);
        }
    }
    /// <summary>
    /// Picks the arm on the Wheel's side: action2 when the Wheel is to the right, otherwise action.
    /// </summary>
    public void ani() {
        if (wheel.transform.position.x > transform.position.x) {
            arms.action2 = "harvest";
        }
        else {
            arms.action = "harvest";
        }
    }
    void Update() {
        // On the first frame, this finds the Wheel that the click code uses and stops the timer.
        if (!started) {
            if (wheel == null) {
                wheel = GameObject.Find("Wheel");
            }
            tmk.Stop();
            started=true;         
        }
        //grow.
        if (quantity == 0) {
            quantity = -100;
            FindObjectOfType<MouseItem>().SetCursor("n");
            tmk.Start(Random.Range(.1f, .5f));
            return;
        }
        // Each tick adds one to grow every 4.5 seconds. From 0 with growMax 250, it takes 251
        // ticks before Reset.
        if (quantity == -100 && tmk.CheckStatus()) {
            grow++;
            tmk.Start(4.5f);
            if (grow > growMax) {
                Reset();
            }
        }
    }
    public void Reset() {
        // The plant regrows with four items ready.
        quantity = 4;
        grow = 0;
        tmk.Stop();
    }
    public void LoadIn() {
    }
	public void showNotify(bool single=false){
		if (!single) {
			FindObjectOfType<notifyMessage>().CreateBubble (ingredList,false,qtyList );
		}else {
			FindObjectOfType<notifyMessage>().CreateBubble (new string[]{objName} ,false);			
		}
	}
	/// <summary>
	/// Ingredient names and counts pair by index, and the check stops at the first shortfall.
	/// Research is checked either way: a missing tech returns false and can post a message. With
	/// both lists empty, the result is true.
	/// </summary>
	public bool meetsReq(bool notify=false){
		bool ret = true;
		bool hasIngredients = true;
		for(int i=0;i<ingredList.Length;i++){
			ret = cs.GetInv().HasItem (ingredList[i], qtyList[i]); 
			if (!ret) {
				break;
			}
		}
		hasIngredients = ret;
        researchStatus research = GameObject.Find("ScienceMenu").GetComponent<researchStatus>();
        for (int i =0; i< requiredTech.Length;i++){
            ret = research.CheckResearch(requiredTech[i]);
            if (!ret) {
                if (notify) {
                    FindObjectOfType<notifyMessage>().CreateMessage ("missing Research! ");

                }
                return false;
            }
        }
		return hasIngredients;
	}
	/// <summary>
	/// Uses the same index pairing as meetsReq and is called only after it passes.
	/// </summary>
	public void chargeCost(){
		for(int i=0;i<ingredList.Length;i++){
			cs.GetInv().RemoveItem(ingredList[i],qtyList[i]);
		}
	}
    /// <summary>
    /// The harvest cursor shows only for non-crafting objects with items ready and a fully grown
    /// crop.
    /// </summary>
    public void OnMouseOver() {
        CropGrow crop = gameObject.GetComponent<CropGrow>();
        if (crop != null) {
            if (crop.crnt < crop.max) {
                return;
            }
        }
        if (qtyList.Length + ingredList.Length == 0 && quantity>0) {
            cs.GetMi().SetCursor("harvest");
        }
    }
    public void OnMouseEnter() {
        if (qtyList.Length + ingredList.Length > 0) {
            // Shows the display name of the crafted item from the item table.
            GameObject.Find("InfoText").GetComponent<InfoText>().SetText(cs.GetItems().GetItemByName(ItemName).DisplayName);
        }
    }
    public void OnMouseExit() {
        if (qtyList.Length + ingredList.Length == 0 && quantity != -1) {
            //if not a crafting making contraption this'll reset mouse.
            cs.GetMi().SetCursor("n");
        }
    }
}
