/*
 * Lets the player click a resource object to harvest it. A click checks range and equipment,
 * starts the player's swing, and starts a 2.75-second timer; Update then calls Harvest, which
 * spawns the drops, spends energy and destroys the object. In map mode (MapRun) the click is
 * handed to MoveBlockScene instead of the local CanHarvest. While the object is hovered with an
 * empty hand, Update shows the tool cursor for sourceName if it can be equipped. Drops are copies
 * of the shared magnetic-item prefab set up by InventorySquares, or of DropReplace when that is
 * set.
 */
using UnityEngine;

public class HarvestableItem : MonoBehaviour
{
    /// <summary>
    /// Matched against "tree", "rock" and "shipwreck" in CanHarvest, and passed to the cursor and
    /// equipment checks.
    /// </summary>
    public string           sourceName = "";
    public GameObject       objectRep;
    public GameObject       DropReplace;
    public InventorySquares invSquare;
    public Camera           cmra;
    public Move2D           move;
    public MoveBlockScene   mpTile;
    public ItemDrop[]       DropItems;
    /// <summary>
    /// ItemName and quantity are parallel fixed drops; quantity must be at least as long as
    /// ItemName.
    /// </summary>
    public string[]         ItemName;
    public int[]            quantity;
    public float            distance = 2;
    public float            DispItem = -3;
    public int              runTimes;
    private float           rnn = 0.7f;
    public bool             deactivate;
    private bool            mouseOver;
    public float            diameter = 2.5f;
    /// <summary>
    /// Harvest runs on the first frame this reports done; in this class only the non-map click path
    /// starts it.
    /// </summary>
    CustomText.TimeKeeper   tk = new CustomText.TimeKeeper(true);
    public bool             SetHarvest;
    public float y;
    public bool             MapRun;
    MouseItem mouseI;
    equipInfo ei;
    /// <summary>
    /// Stops a second click from restarting the harvest timer.
    /// </summary>
    bool once;
    Vector2 mouseClick;
    // Start is called before the first frame update
    void Start()
    {
        ei = GameObject.FindObjectOfType<equipInfo>();
        mouseI =  GameObject.FindObjectOfType<MouseItem>();
        if(invSquare == null){
            invSquare = GameObject.FindObjectOfType<InventorySquares>();
        }
        if(cmra == null){
            // Map scenes use the camera named "Camera" and other scenes "Main Camera"; mpTile is
            // always taken from "Main Camera".
            if(MapRun){
                cmra = GameObject.Find("Camera").GetComponent<Camera>();
            }else{
                cmra = GameObject.Find("Main Camera").GetComponent<Camera>();   
            }
        }
        if(mpTile == null){
            mpTile = GameObject.Find("Main Camera").GetComponent<MoveBlockScene>();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Harvest sets deactivate, which stops the cursor from being set again.
        if(!deactivate && mouseOver){
            if(ei.CanEquip(sourceName)){
                mouseI.SetCursor(sourceName);
            }
        }
        if(tk.CheckStatus()){
            Harvest();
        }
    }
    void OnMouseOver(){
        if(mouseI == null){
            mouseI =  GameObject.FindObjectOfType<MouseItem>();
        }
        if(ei == null){
            ei = GameObject.FindObjectOfType<equipInfo>();
        }
        // Hover only registers while nothing is held, so dragging an item across the object is not
        // captured.
        if(mouseI.ItemName == "empty"){
            mouseOver = true;
            mouseI.capture = true;
        }
    }
    void OnMouseExit(){
        if(mouseI.ItemName == "empty"){
            mouseI.capture = false;
        }
        mouseI.SetCursor("n");
        mouseOver = false;
    }
    public void dropItem(string iName,  int qty){
        
        // Each copy is raised 0.2 units more so drops stack instead of overlapping; a quantity of
        // 3 gives offsets 0.2, 0.4 and 0.6, and 0 or less spawns nothing.
        Vector3 dVector = new Vector3(0,0,0);
        GameObject droppy = null;
        if(DropReplace != null){
            droppy = DropReplace;
        }else{
            // GetMagneticItem reconfigures and returns the one shared prefab, so the Instantiate
            // calls below must happen before anything else configures it.
            droppy = invSquare.GetMagneticItem(iName,1);
        }
        for(int i = 0; i< qty; i++) {
            dVector.y+=0.2f;
            GameObject.Instantiate(droppy, this.transform.position + dVector,droppy.transform.rotation);
        }
    } 
    public void dropItem(){
        if(DropItems != null && DropItems.Length > 0){
            for(int a = 0; a < DropItems.Length;  a++){
                Vector3 dVector = new Vector3(0,0,0);
                GameObject droppy = null;
                if(DropReplace != null){
                    droppy = DropReplace;
                }else{
                    droppy = invSquare.GetMagneticItem(DropItems[a].ItemName,1,DropItems[a].Experience);

                }
                for(int i = 0; i< DropItems[a].Quantity; i++) {
                    // Only a chance strictly between 0 and 1 is rolled, once per unit; any other
                    // value drops every unit. The int roll lies in 1..99999 and threshold is
                    // 100000·(1−chance). At 0.25 the threshold is 75000, so about a quarter of
                    // rolls pass. The offset grows only on success, so no gaps appear.
                    if(DropItems[a].DropChance < 1 && DropItems[a].DropChance > 0 ){
                        int range = 100000;
                        int roll = UnityEngine.Random.Range(1,range);
                        float threshold = (range - (range * DropItems[a].DropChance));
                        if(roll > threshold){
                            dVector.y+=0.2f;
                            GameObject.Instantiate(droppy, this.transform.position + dVector,droppy.transform.rotation);
                        }
                    }else{
                        dVector.y+=0.2f;
                        GameObject.Instantiate(droppy, this.transform.position + dVector,droppy.transform.rotation);
                    } 
                }
            }
        }
    }
    /// <summary>
    /// The steps run in this order: random drops, fixed drops, deactivation, the replacement
    /// object, a 100-unit push along z, 0.6 energy if an energyLevel exists, and destruction after
    /// 0.2 seconds.
    /// </summary>
    public void Harvest(){
        if(DropItems != null){
            dropItem();
        }
        if(ItemName != null){
            for(int a = 0; a < ItemName.Length; a++ ){
                dropItem(ItemName[a],quantity[a]);
            }
        }
        deactivate = true;
        if(objectRep != null){
            GameObject.Instantiate(objectRep, this.transform.position,this.transform.rotation);
        }
        this.transform.position += new Vector3(0,0,100);
        energyLevel energyl = GameObject.FindObjectOfType<energyLevel>();
        if(energyl != null){
            energyl.Spend(0.6f);
        }
        // A shipwreck destroys its parent object instead, removing the whole hierarchy.
        if(this.gameObject.name != "shipwreck"){
            Destroy(this.gameObject,0.2f);
        }else{
            Destroy(this.gameObject.transform.parent.gameObject,0.2f);
        }
    }
    void OnMouseDown(){
        // In map mode with SetHarvest, the check uses the position raised by y, and a refusal
        // falls back to a direct harvest at the object. Without SetHarvest the result is ignored.
        if(MapRun){
            if(SetHarvest){
                if(!mpTile.CanHarvest(this.transform.position + new Vector3(0,y,0),sourceName, this.gameObject)){
                    mpTile.SendDirectHarvest(this.transform.position);
                }
            }else{
                mpTile.CanHarvest(this.transform.position,sourceName, this.gameObject);
            }
        }else{
            if(CanHarvest(this.transform.position, sourceName) && !once){
                tk.Start(2.75f);
                once = true;
            }
        }
        
    }
    /// <summary>
    /// Succeeds only when the named tool can be equipped and no harvest is under way. On success it
    /// sets rt.action if the player stands left of the target or rt.action2 otherwise, marks
    /// mouseI.harvesting, and returns true. The checks run in order. With SetHarvest, a tree or
    /// rock must be within diameter; without it, within 3. A shipwreck must be within 5. Otherwise
    /// a tree or rock within 2 qualifies only when both actions are "waiting" and the target is 0
    /// to 5 units above the player. Any other name returns false.
    /// </summary>
    public bool CanHarvest(Vector3 position, string name){
        // The player is found by the object name "Wheel".
        GameObject player = GameObject.Find("Wheel");
        RotateAround rt = GameObject.FindObjectOfType<RotateAround>(); 
        equipInfo equip = GameObject.FindObjectOfType<equipInfo>();
        if(equip.CanEquip(name) && !mouseI.harvesting){
            if(SetHarvest){
                if(Vector3.Distance(player.transform.position, position) < diameter){
                    if(name == "tree"){
                        if(player.transform.position.x < position.x){
                            rt.action = "axe0";
                        }else{
                            rt.action2 = "axe0";
                        }
                        mouseI.harvesting = true;
                        return true;
                    }else if(name == "rock"){
                        if(player.transform.position.x < position.x){
                            rt.action ="pick0";
                        }else{
                            rt.action2 = "pick0";
                        }
                        mouseI.harvesting = true;
                        return true;
                    }
                }
            }else if(Vector3.Distance(player.transform.position, position) < 3){
                if(name == "tree"){
                    if(player.transform.position.x < position.x){
                        rt.action ="axe0";
                    }else{
                        rt.action2 = "axe0";
                    }
                    mouseI.harvesting = true;
                    return true;
                }else if(name == "rock"){
                    if(player.transform.position.x < position.x){
                        rt.action ="pick0";
                    }else{
                        rt.action2 = "pick0";
                    }
                    mouseI.harvesting = true;
                    return true;
                }
            }
            if(name == "shipwreck" && Vector3.Distance(player.transform.position, position) < 5){
                    Debug.Log(name);
                    if(player.transform.position.x < position.x){
                        rt.action ="axe0";
                    }else{
                        rt.action2 = "axe0";
                    }
                    mouseI.harvesting = true;
                    return true;
            }else if(Vector3.Distance(player.transform.position, position) < 2){
                if(rt.action == "waiting" && rt.action2 == "waiting" &&  position.y - player.transform.position.y < 5  && position.y - player.transform.position.y > 0){
                    if(name == "tree"){
                        if(player.transform.position.x < position.x){
                            rt.action ="axe0";
                        }else{
                            rt.action2 = "axe0";
                        }
                        mouseI.harvesting = true;
                        return true;
                    }else if(name == "rock"){
                        if(player.transform.position.x < position.x){
                            rt.action ="pick0";
                        }else{
                            rt.action2 = "pick0";
                        }
                        mouseI.harvesting = true;
                        return true;
                    }
                }else{
                    return false;
                }
            }else{
                return false;
            }
        }
        return false;
    }
}
