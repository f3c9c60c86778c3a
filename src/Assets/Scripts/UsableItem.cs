using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

// script that activates whenever mouse clicks item(s)
public class UsableItem : MonoBehaviour
{
    // name of the item object
    public string objName = "";
    // all notifyMessages
    public string[] notifyIng;
    // all modes of this object
    public string[] modeIng;
    // name of the final standing mode - to signify research unlocked
    public string[] research;
    // menu to activate when clicked
    public GameObject Menu;
    /* states --> none, lit, receiving, supplied */
    public string mode = "none";
    // time reference
    private float time = 1.25f;
    // time checker
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    // que list to create item at an interval of time 
    public List<qUp> q_name = new List<qUp>();
    /// <summary>
    /// One queued output: name is the item to spawn and qt the units still owed. An entry at qt 0
    /// is removed on a later tick, so qt 3 takes four ticks to clear.
    /// </summary>
    public class qUp
    {
        public string name
        {
            get;
            set;
        }
        public int qt
        {
            get;
            set;
        }
    }

    // local fuel quantity //
    public int fuel = 0;

    // dispersel objects
    private InventorySquares inv;
    private researchStatus rs;
    private ItemLibrary library;
    private MouseItem mi;


    // adding an item using this script 
    // e.g. blastfurnace_script.AddItem()
    public void AddItem()
    {
        return;
    }

    // set primary objects
    private void Start()
    {
        // set objects
        mi = FindObjectOfType<MouseItem>();
        library = FindObjectOfType<ItemLibrary>();
        // "container" and "ScienceMenu" must exist in the scene; GameObject.Find returns null
        // otherwise, and GetComponent then throws.
        inv = GameObject.Find("container").GetComponent<InventorySquares>();
        rs = GameObject.Find("ScienceMenu").GetComponent<researchStatus>();

        // Arms the first tick. Update re-arms the timer after every tick, so ticks are 1.25 s
        // apart.
        tmk.Start(time);

    }

    // objects hit
    string hit = "none";
    /// <summary>
    /// Latches true once no Animator is found, so the lookup below stops running every frame.
    /// </summary>
    bool noAni = false;

    // update every frame
    private void Update()
    {
        // hovered comes from OnMouseEnter/Exit, so only a release over this object counts. Clicks
        // are skipped over UI or when the held item has this object's own name.
        if (Input.GetMouseButtonUp(0) && hovered){
            // check for ui and click events

            // check if right item & object
            if (!mi.CheckForUI() && mi.ItemName != objName){
                // open menu for the mine
                if (objName == "mine")
                {
                    // The mine opens its menu here; every other object opens its menu inside
                    // FilterType.
                    CloseXobj();
                    Instantiate(this.Menu, new Vector3(-274.0f, -0.4f, -28.0f), this.Menu.transform.rotation);
                }

                // error check - nothing in hand
                if(mi.ItemName == "empty"){
                    // check if a notifyMessage exists on object
                    if (mode == "none" && notifyIng.Length != 0){
                        // display error - no ingredient @ init mode
                        FindObjectOfType<notifyMessage>().CreateBubble(notifyIng, false, null);
                    }else if (modeIng.Length != 0){
                        // display error - no ingredient @ loaded mode
                        FindObjectOfType<notifyMessage>().CreateBubble(modeIng, false, null);
                    }
                }

                // FilterType sets hit to the held item, and Receive clears it when that item is
                // accepted. NotifyRes therefore prompts for research only when nothing was taken.
                FilterType();

                // check if discovery is possible
                if(hit != "none"){
                    NotifyRes();
                }
            }
        }

        // Everything in this block runs once per tick, not once per frame.
        if (tmk.CheckStatus()){

            // work on receiving mode -- tradecenter
            if(mode == "receiving"){
                // small chance of a ship arriving each tick
                if(UnityEngine.Random.Range(1, 100) % 12 == 0){
                    // Range(1, 100) on ints yields 1..99, and 8 of those are multiples of 12. That
                    // gives an 8 in 99 chance of a ship per tick.
                    gameObject.GetComponentInChildren<tradeShipDock>().Begin();
                }

               // one unit of fuel per tick
               this.fuel--;

                // adjust state
                if(fuel <= 0){
                    // Receiving drains 1 fuel per tick and may reach -1 from 0; the clamp keeps
                    // the stored value at 0.
                    fuel = 0;
                    mode = "none";

                    Light light = gameObject.GetComponentInChildren<Light>();
                    if (light != null){
                        light.intensity = 0;
                    }

                    // gameobject work
                    transform.Find("redlight").GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.0f);
                    
                }
            }


            // work on queue system 
            if (q_name.Count > 0 && fuel > 0){

                // Runs only while fuel > 0, and each spawned unit costs 1 fuel. With no fuel the
                // queue waits, including the removal of a spent entry.
                string itemName = q_name[0].name;

                if (q_name[0].qt > 0){
                    // stimulate item getting created from furnace
                    Instantiate(inv.GetMagneticItem(itemName, 1), this.gameObject.transform.position, this.gameObject.transform.rotation);
                    q_name[0].qt -= 1;

                    // decrement fuel by 1 per item
                    fuel -= 1;
                }
                else{
                    // remove first element - this works
                    q_name.RemoveRange(0, 1);
                }
            }

            // work on self activating conveyor
            if (q_name.Count > 0 && fuel == -1){
                // fuel == -1 marks objects that FilterType switched to fuel-free work (anvil,
                // machine, telescope). These spawn without spending fuel.
                string itemName = q_name[0].name;

                if (q_name[0].qt > 0){
                    // stimulate item getting created from furnace
                    GameObject item = GameObject.Find(itemName);
                    if (item != null){
                        // An object in the scene with the item's name is cloned as the template;
                        // otherwise one is taken from the inventory.
                        Instantiate(item, this.gameObject.transform.position, this.gameObject.transform.rotation);
                    }else{
                        item = FindObjectOfType<InventorySquares>().GetMagneticItem(itemName, 2);
                        Instantiate(item, this.gameObject.transform.position, this.gameObject.transform.rotation);
                    }
                    q_name[0].qt -= 1;
                }
                else{
                    // remove first element - this works
                    q_name.RemoveRange(0, 1);
                }
            }

            // Paperstack visibility follows fuel on every tick.
            if(objName == "seedpackager"){
                if(fuel > 0){
                    transform.Find("Paperstack").gameObject.SetActive(true);
                }else{
                    transform.Find("Paperstack").gameObject.SetActive(false);
                }
            }

            // pond - reset when fuel drops below zero
            if(objName == "pond" && fuel != 0 && fuel < 1){
                // For the pond, this condition only holds when fuel is negative; fuel is reset to
                // 0 and mode to "none".
                fuel = 0;
                mode = "none";
            }


            // set time w/ checker
            tmk.Start(time);
        }


        // animation handling

        if (!noAni){

            // get attached animator on gameobject
            Animator anim = gameObject.GetComponent<Animator>();
            // An Animator cannot appear later in this check's view, so animation handling stops
            // for good.
            if(anim == null){
                noAni = true;
            }

            // work on animator
            if (anim != null && objName != "pond")
            {
                // The mode != "lit" test makes Play and the light change happen once per ignition,
                // not every frame. The pond is excluded above.
                if (fuel > 0 && mode != "lit"){
                    // firing state
                    string animState = "hearth";

                    // different fire for blast furn
                    if(objName == "blastfurnace"){
                        animState = "blastFurns";
                    }

                    // ablaze ani
                    anim.Play(animState);

                    // lite the furnace
                    Light light = gameObject.GetComponentInChildren<Light>();
                    if (light != null)
                    {
                        light.intensity = 2;
                    }

                    // set lighting to lit
                    mode = "lit";
                }
                else if (mode != "none" && fuel == 0){
                    // extinguished light state
                    string animState = "New State";

                    // turn light off
                    if (anim != null){
                        // Extinguishes once when fuel hits 0 from any non-idle mode, then drops to
                        // "none".
                        anim.Play(animState);
                    }
                    
                    // dim light
                    Light light = gameObject.GetComponentInChildren<Light>();
                    if (light != null)
                    {
                        light.intensity = 0;
                    }

                    // turn back to astarting state --- prevents unlimited entry
                    mode = "none";
                }

                // default
                if(mode == "none" && fuel == 0){
                    // extinguished light state
                    string animState = "New State";

                    // turn light off
                    if (anim != null){
                        // Unlike the branch above, this repeats every frame while idle at fuel 0.
                        anim.Play(animState);
                    }

                    // dim light
                    Light light = gameObject.GetComponentInChildren<Light>();
                    if (light != null){
                        light.intensity = 0;
                    }

                    // turn back to astarting state --- prevents unlimited entry
                    mode = "none";                    

                }

            }


        }


    }


    /// <summary>
    /// modeIng and research are parallel arrays: research[i] unlocks modeIng[i], and "n" means none
    /// is needed. A non-empty research must be at least as long as modeIng.
    /// </summary>
    public void NotifyRes()
    {
        if (modeIng.Length != 0 && hit != "none"){
            for (int i = 0; i < modeIng.Length; i++){

                // check each mode for a hit
                if (modeIng[i] == hit){
                    if (research.Length != 0 && rs.CheckResearch(research[i]) == false && research[i] != "n"){
                        FindObjectOfType<notifyMessage>().CreateMessage("Research " + research[i] + "! ", 0.0f);
                    }
                }
            }
        }
    }


    // load in operation -- loads each object on load in 
    public void LoadIn(){
        // get attached animator on gameobject
        Animator anim = gameObject.GetComponent<Animator>();

        // special case - smoking ...
        if (objName == "seedpackager" || objName == "refinery"){
            // Rebuilds state from the saved fuel. A refinery gets "supplied" so FilterType accepts
            // crops again; a seedpackager gets "fueled".
            if (fuel > 0){
                mode = objName == "refinery" ? "supplied" : "fueled";
            }
        }

        // special case - saving state of inventory
        if (objName == "tradecenter"){
            // The animator branch below is chained as an else to this test, so a tradecenter never
            // reaches it. Its Light child is used without a null check.
            if (fuel > 0)
            {
                // set animation values
                Light light = gameObject.GetComponentInChildren<Light>();
                light.intensity = 2;

                // gameobject work
                transform.Find("redlight").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1.0f);

                // state
                mode = "receiving";

            }

        }

        // work on animator
        else if (anim != null && objName != "pond"){
            if (fuel > 0) {
                // firing state
                string animState = "hearth";

                // different fire for blast furn
                if (objName == "blastfurnace")
                {
                    animState = "blastFurns";
                }

                // ablaze ani
                anim.Play(animState);

                // lite the furnace
                Light light = gameObject.GetComponentInChildren<Light>();
                if (light != null)
                {
                    light.intensity = 2;
                }

                // set lighting to lit
                mode = "lit";
            }
            else if (mode != "none" && fuel == 0){
                // extinguished light state
                string animState = "New State";

                // turn light off
                if (anim != null)
                {
                    anim.Play(animState);
                }

                // dim light
                Light light = gameObject.GetComponentInChildren<Light>();
                if (light != null)
                {
                    light.intensity = 0f;
                }

                // turn back to astarting state --- prevents unlimited entry
                mode = "none";
            }

        }

        // special case - set mode for pond
        if(objName == "pond"){
            // The pond's empty-hand bubble lists its current mode, i.e. the last item put in.
            modeIng = new string[1] { mode };
        }

        // display update - works off modes
        DisplayUpdate();

    }

    bool hovered = false;
    void OnMouseEnter(){
        hovered = true;

        // stop default cursor from interfering magnetic interactions
        if (objName != "pond"){
            // The pond captures the cursor only while something is held; other objects always
            // capture it.
            mi.capture = true;
        }else{
            if (mi.ItemName != "empty"){
                mi.capture = true;
            }
        }

        // special case - trashing
        if (objName == "furnace" && mode == "lit"){
            if ( Trashable() ){
                mi.SetCursor("trash");
            }
        }

        // special case - float showing
        if(objName == "display" && mode != "none" && mode.Contains(",")){
            // pull apart mode
            string[] display = mode.Split(new char[1] { ',' });
            // Display mode has the form "item,weight", e.g. "apple,1.25", so item names must not
            // contain commas.
            string item = display[0];
            string weight = display[1];

            // disp work
            transform.Find("text").GetComponent<CustomText>().Text = "Weight: " + weight + " lbs";
            transform.Find("text").GetComponent<CustomText>().Reset();

            transform.Find("back").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.7f);
        }
    }
    void OnMouseExit(){
        hovered = false;

        // Capture is released unconditionally, whatever OnMouseEnter set.
        mi.capture = false;

        // stop magnetic travel just in case
        mi.SetCursor("n");

        // special case - float hidden
        if (objName == "display"){

            transform.Find("text").GetComponent<CustomText>().Text = " ";
            transform.Find("text").GetComponent<CustomText>().Reset();

            transform.Find("back").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
    }


    // display update delegate - works off mode
    public bool DisplayUpdate(){
        // get assignment 
        if (library == null){
            // Resolved lazily because LoadIn can call DisplayUpdate before Start has run.
            library = FindObjectOfType<ItemLibrary>();
        }

        // case - displaying single unit
        if (objName == "display" && mode != "none" && mode.Contains(",")){
            // pull apart mode
            string[] display = mode.Split(new char[1]{ ',' });
            string item = display[0];
            string weight = display[1];

            // find appropriate item .... 
            GameItem found = library.GetItemByName(item);
            DisplayItem foundDisplay = library.GetDisplayByName(item);

            // Both a GameItem and a DisplayItem are needed; if either lookup fails, mode falls
            // back to "none".
            if (found != null && foundDisplay != null){
                // get mag image or store image
                var itemI = found.MagneticImage;
                // Falls back to the inventory image when there is no magnetic one.
                if (itemI == null){
                    itemI = found.InventoryImage;
                }

                if (found.ColorOver){
                    transform.Find("item").GetComponent<SpriteRenderer>().color = found.Color;
                }
                transform.Find("item").GetComponent<SpriteRenderer>().sprite = itemI;

                // update float text
                transform.Find("text").GetComponent<CustomText>().Text = "Weight: " + weight + " lbs";
                transform.Find("text").GetComponent<CustomText>().Reset();

                // float needs to come back
                transform.Find("back").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.7f);

                return true;
            }

            else{
                mode = "none";
            }
        }

        // case - displaying sign
        if (objName == "sign" && mode != "none"){

            // find appropriate item .... 
            GameItem found = library.GetItemByName(mode);

            // A sign stores the plain item name as its mode, with no weight part.
            if (found != null){
                // get mag image or store image
                var itemI = found.MagneticImage;
                if (itemI == null){
                    itemI = found.InventoryImage;
                }

                if (found.ColorOver){
                    transform.Find("item").GetComponent<SpriteRenderer>().color = found.Color;
                }
                transform.Find("item").GetComponent<SpriteRenderer>().sprite = itemI;

                return true;
            }
            else{
                mode = "none";
            }
        }

        // Returns true only when something was drawn. Callers use this to decide whether to
        // consume the held item.
        return false;
    }



    // QUEUE PARSABLE ITEM - not instant var
    public void queueUp(string itemName, int qt)
    {
        // Appends only; entries with the same name are not merged and run in order.
        q_name.Add(new qUp() { name = itemName, qt = qt });
    }

    /// <summary>
    /// False with an empty hand or an item unknown to the library.
    /// </summary>
    public bool Trashable(){
        // check for something there
        if (mi.ItemName != "empty")
        {
            GameItem found = library.GetItemByName(mi.ItemName);
            if (found != null)
            {
                return found.Trashable;
            }
        }

        return false;
    }

    // Direct Item Receiver --
    // Returns >= 1 to indicate amount transfered. Returns -1 if no transfer possible or entire quantity not used
    // used directly by filter and fillday package
    public int Receive(string ingrd, int quantity)
    {
        // quantity -2 means take all of the hand, capped at 10 per call. With 25 held it returns
        // 10 and leaves 15; with 7 held it returns 7. With 0 held it returns 0, which callers
        // ignore.
        int transfer = -1;

        // check for something there
        if (mi.ItemName != "empty"){
            // check anim is not over and ingredient is correct
            if (ingrd == mi.ItemName)
            {
                // note transfer
                transfer = quantity;

                int getSome = mi.quantity;

                // break apart quantity allocations
                // break off pieces to prevent transfer problems
                if (getSome > 10)
                {
                    // At most 10 units move per click.
                    getSome = 10;
                }
                if (quantity > getSome)
                {
                    // modify quantity accordingly to take in pices
                    quantity -= getSome;
                    mi.quantity -= getSome;
                }
                else if (getSome == quantity || quantity == -2)
                {
                    if (quantity == -2){
                        // remove all hand items
                        transfer = getSome;
                        mi.quantity -= getSome;
                    }else{ 
                        mi.quantity -= getSome;
                    }
                    quantity = 0;
                }
                else
                {
                    mi.quantity -= quantity;
                    quantity = 0;
                }

                // Any matching item clears hit, even one that then fails the quantity check.
                hit = "none";

            }
            // A non-matching hand leaves quantity at its request, so the result is -1.
            if (quantity != 0)
            {
                transfer = -1;
            }
        }

        // reset mouse particle this way if transfered
        if (transfer > 0)
        {
            // Reset runs only when something moved.
            mi.Reset();
        }

        return transfer;

    }


    // filter -- pass on information
    public void FilterType()
    {
        // Records the held item before any Receive call can clear hit.
        hit = mi.ItemName;
        // A sentinel meaning no Receive has run yet.
        int result = -100;

        // option 2 : blast furn 
        if (objName == "blastfurnace"){
            result = Receive("coal", -2);

            // each coal is worth 2 fuel
            if (result > 0){
                // Each coal gives 2 fuel, so 10 coal gives 20.
                fuel += 2 * result;
            }

            // smelt only on this mode
            if (mode == "lit"){
                if (rs.CheckResearch("Smelting"))
                {
                    result = Receive("ironbar", -2);
                    if (result > 0){
                        queueUp("steelbar", result);
                    }
                }
            }
        }

        if (objName == "display"){
            // display not up
            if(mi.ItemName != "empty"){
                // qt > 0
                if (mi.quantity > 0 && library.GetDisplayByName(mi.ItemName) != null) {

                    // get data using library
                    DisplayItem found = library.GetDisplayByName(mi.ItemName);

                    // randomize weight as normal - w/ out catastrophic difference
                    float weight = UnityEngine.Random.Range(found.Min, found.Min + (found.Max - found.Min)/2.0f);

                    // if within 10% then randomize weight completely
                    if(UnityEngine.Random.Range(1, 200) > 180){
                        // The normal weight lies between Min and the midpoint, e.g. Min 2, Max 6
                        // gives 2..4. Range(1, 200) yields 1..199, so 19 of 199 rolls (about 9.5%)
                        // use the full Min..Max range.
                        weight = UnityEngine.Random.Range(found.Min, found.Max);
                    }

                    // change the mode
                    mode = mi.ItemName + "," + Math.Round(weight, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);

                    // update display
                    if (DisplayUpdate()){
                        // The weight was formatted with InvariantCulture, so it uses '.' and never
                        // ','. That keeps the split in DisplayUpdate to two parts.
                        mi.quantity -= 1;
                    }
                    else{
                        mi.Reset();
                    }

                }else{
                    mi.Reset();
                }
            }


            
        }


        // option 2.1 : display sign like
        if(objName == "sign"){
            // sign has item in hand
            if (mi.ItemName != "empty"){
                // qt > 0
                if (mi.quantity > 0)
                {
                    mode = mi.ItemName;

                    if (DisplayUpdate())
                    {
                        mi.quantity -= 1;
                        mi.Reset();
                    }
                    else
                    {
                        mi.Reset();
                    }


                 }else{
                    mi.Reset();
                 }
            }

        }

        // option 2.2 : pond
        // needs just 1 : input reqm
        if (objName == "pond")
        {
            // has an item in hand.
            if (mi.ItemName != "empty")
            {
                // check for qt > 0.
                if (mi.quantity > 0){

                    

                    // only filter option from list
                    if (notifyIng.ToList().Contains(mi.ItemName)){
                        // wipe ing with new one - primes it for next time
                        modeIng = new string[1] { mi.ItemName };
                        // notifyIng doubles as the list of items the pond accepts, one unit at a
                        // time.
                        mode = mi.ItemName;

                        // reset part, remove 1
                        mi.quantity -= 1;
                        mi.Reset();

                        // adjust fuel cell into usable fuel
                        fuel = 1;
                    }

                }else{
                    mi.Reset();
                }
                
            }

        }

        // option 3: refinery - crude oil -> fuel
        if (objName == "refinery")
        {
            // add fuel cells
            result = Receive("fuelcan", -2);
            if (result > 0)
            {
                // One fuel per fuel can; "supplied" then unlocks crop input below on the same
                // click.
                fuel += result;
                mode = "supplied"; 
            }

            // add crops - works without research
            if (mode == "supplied")
            {
                // add corn to make 
                result = Receive("corn", -2);
                if (result > 0)
                {
                    // Each corn or methane ice queues one fuel, and spawning it costs one fuel per
                    // unit.
                    queueUp("fuel", result);
                }

                result = Receive("methaneice", -2);
                if (result > 0)
                {
                    queueUp("fuel", result);
                }
            }
        }

        // option 4: processor 
        if (objName == "processor")
        {
            result = Receive("glass", -2);
            if (result > 0)
            {
                fuel += result;
            }

            result = Receive("honeycomb", -2);
            if (result > 0)
            {
                // Two outputs per honeycomb, so each honeycomb costs 2 fuel to process.
                queueUp("honeyjar", result);
                queueUp("beewax", result);
            }
        }

        // option 5: seedpackager ---
        if (objName == "seedpackager")
        {
            // Every click restarts the 1.25 s timer, so frequent clicks delay the next output.
            tmk.Stop();
            tmk.Start(time);

            // add paper
            result = Receive("paper", -2);
            if (result > 0)
            {
                fuel += result;
            }

            if(fuel > 0){
                mode = "fueled";

                // turn ash on
                transform.Find("Paperstack").gameObject.SetActive(true);
            }
            else{
                mode = "none";

                // turn ash off
                transform.Find("Paperstack").gameObject.SetActive(false);
            }


            result = Receive("cactuspear", -2);
            if (result > 0){
                // Each crop gives 2 packages, so each unit costs 2 fuel.
                queueUp("cactuspearpackage", result * 2);
            }
            result = Receive("pepper", -2);
            if (result > 0){
                queueUp("pepperpackage", result * 2);
            }
            result = Receive("beet", -2);
            if (result > 0){
                queueUp("beetpackage", result * 2);
            }
            result = Receive("apple", -2);
            if (result > 0){
                queueUp("applepackage", result * 2);
            }
            result = Receive("wheat", -2);
            if (result > 0){
                queueUp("wheatpackage", result * 2);
            }
            result = Receive("corn", -2);
            if (result > 0){
                queueUp("cornpackage", result * 2);
            }
            result = Receive("agaveleaf", -2);
            if (result > 0){
                queueUp("agavepackage", result * 2);
            }
            result = Receive("berry", -2);
            if (result > 0){
                queueUp("berrypackage", result * 2);
            }
            result = Receive("tobacco", -2);
            if (result > 0){
                queueUp("tobaccopackage", result * 2);
            }

        }

        // option 6: barrel
        if (objName == "barrel")
        {
            ProductionBuilding barr = gameObject.GetComponent<ProductionBuilding>();
            if (barr.maxHarvest < 10){
                result = Receive("juniperberry", -2);
                if (result > 0)
                {
                    barr.Add(new ProductionBuilding.Ingredient() { ingName = "juniperberry", qt = result });
                }

                result = Receive("wheat", -2);
                if (result > 0)
                {
                    barr.Add(new ProductionBuilding.Ingredient() { ingName = "wheat", qt = result });
                }

                result = Receive("corn", -2);
                if (result > 0)
                {
                    barr.Add(new ProductionBuilding.Ingredient() { ingName = "corn", qt = result });
                }

                result = Receive("agaveleaf", -2);
                if (result > 0)
                {
                    barr.Add(new ProductionBuilding.Ingredient() { ingName = "agaveleaf", qt = result });
                }
            }
            else{
                FindObjectOfType<notifyMessage>().CreateMessage("Barrel Is Full ", 0.0f);
                mi.Reset();
            }

        }

        // option 7 : furnace
        if (objName == "furnace")
        {
            // add burnable fuel
            result = Receive("wood", -2);
            if (result > 0)
            {
                // Fuel per unit: wood 2, boards 3, coal 4. Grass gives half a unit truncated per
                // transfer, so 1 grass gives 0 and 3 grass give 1.
                fuel += 2 * result;
            }
            result = Receive("boards", -2);
            if (result > 0)
            {
                fuel += 3 * result;
            }

            result = Receive("grass", -2);
            if (result > 0)
            {
                fuel += (int)(0.5f * result);
            }

            result = Receive("coal", -2);
            if (result > 0)
            {
                fuel += 4 * result;
            }

            // only works when lit
            if (mode == "lit")
            {
                if (rs.CheckResearch("Smelting"))
                {

                    // add ore to make bars
                    result = Receive("ironore", -2);
                    if (result > 0)
                    {
                        queueUp("ironbar", result);
                    }

                    result = Receive("orecopper", -2);
                    if (result > 0)
                    {
                        queueUp("copperbar", result);
                    }

                    result = Receive("oresilver", -2);
                    if (result > 0)
                    {
                        queueUp("silverbar", result);
                    }

                    result = Receive("oregold", -2);
                    if (result > 0)
                    {
                        queueUp("goldbar", result);
                    }

                    result = Receive("oretin", -2);
                    if (result > 0)
                    {
                        queueUp("tinbar", result);
                    }
                }

                if (rs.CheckResearch("Baking"))
                {
                    // bake things
                    result = Receive("wheat", -2);
                    if (result > 0)
                    {
                        queueUp("bread", result);
                    }

                    result = Receive("corn", -2);
                    if (result > 0)
                    {
                        queueUp("popcorn", result);
                    }
                }

                if (rs.CheckResearch("Glass"))
                {
                    // glass
                    result = Receive("sand", -2);
                    if (result > 0)
                    {
                        queueUp("glass", result);
                    }
                    result = Receive("glass", -2);
                    if (result > 0)
                    {
                        queueUp("bottleempty", result);
                    }
                }

                // check for trashable
                if ( Trashable() )
                {
                    // use items as fuel for furnace
                    fuel += (int)((mi.quantity) * 0.05f);

                    // set mouse item to trash tho
                    mi.quantity = 0;
                    // A trashed stack adds 5% of its size as fuel, truncated: 40 gives 2, and
                    // under 20 gives 0.
                    mi.ItemName = "empty";
                    mi.Reset();
                }

            }


        }

        // option 8: anvil
        else if (objName == "anvil")
        {
            // no tickets to anvil
            CloseXobj();

            // The else-if chain starts here after the furnace test, so only one of these objects
            // runs per click.
            fuel = -1; // -1 signifies no need for fuel ticket

            result = Receive("stone", -2);
            if (result > 0)
            {
                queueUp("sand", result);
            }
            else
            {
                // The menu opens only when no stone was taken.
                Instantiate(Menu, new Vector3(-274, -0.4f, -28.0f), Menu.transform.rotation);
            }
        }

        else if(objName == "machine"){
            // no tickets to machine
            CloseXobj();

            fuel = -1; // -1 signifies no need for fuel ticket

            // just open
            Instantiate(Menu, new Vector3(-274, -0.4f, -28.0f), Menu.transform.rotation);
        }

        // option 9: telescope
        else if (objName == "telescope")
        {
            // no tickets to telescope
            CloseXobj();

            fuel = -1; // -1 signifies no need for fuel ticket

            // create menu -- for telescope
            Instantiate(Menu, new Vector3(-224, -0.4f, -28.0f), Menu.transform.rotation);
        }

        // option 10: tower
        else if (objName == "tradecenter")
        {
            // docked??
            if(gameObject.GetComponentInChildren<tradeShipDock>().docked){
                // create menu - for tower (+ clear others)
                CloseXobj();
                // Requires a tradeShipDock child. A docked ship opens the trade menu and is sent
                // off on the same click.
                GameObject tmenu = Instantiate(Menu, new Vector3(-280, -0.4f, -26.0f), Menu.transform.rotation);

                // assign light 
                tmenu.GetComponent<tradeMenu>().tower = transform.Find("light").gameObject;

                // call ship to leave
                gameObject.GetComponentInChildren<tradeShipDock>().BeginLeave();
            }

            // add crystal
            result = Receive("crystal", -2);
            if (result > 0)
            {
                // additional fuel
                fuel += 72 * result;

                // Crystal, book and jasper add 72, 36 and 24 ticks of receiving. At 1.25 s per
                // tick, 72 is 90 s.
                if (mode != "receiving")
                {
                    // set animation values
                    Light light = gameObject.GetComponentInChildren<Light>();
                    light.intensity = 2;

                    // gameobject work
                    transform.Find("redlight").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1.0f);

                    // state
                    mode = "receiving";

                }
            }

            // add book
            result = Receive("book", -2);
            if (result > 0)
            {
                // additional fuel
                fuel += 36 * result;

                if (mode != "receiving")
                {
                    // set animation values
                    Light light = gameObject.GetComponentInChildren<Light>();
                    light.intensity = 2;

                    // gameobject work
                    transform.Find("redlight").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1.0f);

                    // state
                    mode = "receiving";

                }
            }

            // add jasper
            result = Receive("jasper", -2);
            if (result > 0)
            {
                // additional fuel
                fuel += 24 * result;

                if (mode != "receiving")
                {
                    // set animation values
                    Light light = gameObject.GetComponentInChildren<Light>();
                    light.intensity = 2;

                    // gameobject work
                    transform.Find("redlight").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1.0f);

                    // state
                    mode = "receiving";
                }
            }

        }

        // option 11: two object menu
        else if (objName == "chest")
        {

            // create menu -- for chest // needs to happen before open or ...
            CloseXobj();
            // The menu must exist before setChest receives it.
            GameObject chMenu = Instantiate(Menu, new Vector3(-274, -0.4f, -28.0f), Menu.transform.rotation);
            gameObject.GetComponent<chestStore>().setChest(chMenu);

        }

        // option 12: crafting menu
        else if (objName == "carpenter")
        {
            // create menu -- for table
            CloseXobj();
            GameObject.Instantiate(Menu, new Vector3(-274, -0.4f, -28.0f), Menu.transform.rotation);

        }

        // option 14: rocket fuel
        else if (objName == "rocket")
        {
            // can only add fuel tickets working on it

            if (mi.ItemName == "empty" || mi.ItemName == "fuel")
            {
                // create menu - for rocket
                CloseXobj();
                // The rocket menu opens only with an empty hand or while holding fuel.
                GameObject rocketMenu = Instantiate(Menu, new Vector3(-274, -0.4f, -28.0f), Menu.transform.rotation);

                // set up rocket object for fueling
                rocketMenu.GetComponentInChildren<addFuel>().SetRocket(gameObject);
            }

        }

    }


    // close all menus when a new clicked
    public void CloseXobj(){
        // Closes every XObject in the scene, not only this object's own menu.
        XObject[] menus = FindObjectsOfType<XObject>();
        foreach(XObject menu in menus){
            menu.Close();
        }
    }

    // new - UPDATER --- new combo of hover and click

    void OnMouseDown(){
        // prevetn any interfering mouse items
        if (!mi.CheckForUI()){
            // The barrel opens on press, while other objects react on release in Update. Each
            // entry in its menu is pointed at this barrel's ProductionBuilding.
            if (objName == "barrel"){
                CloseXobj();
                GameObject barrelMenu = Instantiate(Menu, new Vector3(-274, -0.4f, -29.0f), Menu.transform.rotation);

                // update refs on each prod item
                ProductionItem[] entries = barrelMenu.GetComponentsInChildren<ProductionItem>();
                foreach (ProductionItem entry in entries)
                {
                    entry.prodBld = gameObject.GetComponent<ProductionBuilding>();
                }
            }
        }





    }


}
