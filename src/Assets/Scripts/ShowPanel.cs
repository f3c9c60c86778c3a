/*
 * Shows and hides one panel by moving a StarChart object to an on-screen anchor or away from it,
 * or for prefab panels by instantiating or destroying a prefab under "FullBar". It also places the
 * shared inventory: off-screen at (-100,0,-50) at start, or in its visible slot (6.5,0,-1) next to
 * an open panel. The show flag records the state: hideShow() toggles it and hideShow(bool) forces
 * it. Disable and Enable switch between the locked sprite and the original one, or remove and
 * recreate the prefab.
 */
using UnityEngine;

public class ShowPanel : MonoBehaviour
{
    public GameObject ScreenPos;
    public GameObject StarChart;
    public GearMove Bar;
    public Sprite Locked;
    private Sprite org;

    public bool disable;
    public bool hasBar;
    public bool show;

    public bool isInventory;

    public bool isPrefab;

    private ShowPanel[] sps;

    private Transform inventoryTR;
    private Transform sci;

    public GameObject prefab;
    private GameObject ingamePre;
    



    // Start is called before the first frame update
    void Start()
    {
        // The sprite at start is kept so Enable can put it back after the Locked sprite has been
        // shown.
        org = gameObject.GetComponent<SpriteRenderer>().sprite;

        InventorySquares inv = FindObjectOfType<InventorySquares>();
        if(inv != null) {
           inventoryTR = inv.gameObject.transform.parent;
           // A z above -40 is treated as "on screen", so the inventory is parked off-screen unless
           // something already put it at z -40 or further back.
           if(inventoryTR.localPosition.z > -40) {

               inventoryTR.localPosition = new Vector3(-100,0,-50);
           }
        }

        if(hasBar) {
            Bar.updateOrigin();
        }

        if(disable) {

            gameObject.transform.localScale = new Vector3(.9f,.9f,.9f);
            gameObject.GetComponent<SpriteRenderer>().sprite = Locked;


        }

        if(isInventory) {

           // Only the inventory panel keeps the list of all panels, to check later whether another
           // panel is open.
           sps = FindObjectsOfType<ShowPanel>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// For prefab panels this only destroys the spawned instance. Otherwise it reapplies the locked
    /// look if the disable flag is set.
    /// </summary>
    public void Disable() {



        if(isPrefab) {

            if(ingamePre != null) {
                Destroy(ingamePre);
            }

        }else {

        if(disable) 

        {

            gameObject.transform.localScale = new Vector3(.9f,.9f,.9f);
            gameObject.GetComponent<SpriteRenderer>().sprite = Locked;


        }
        }

    }

    /// <summary>
    /// Clears disable before anything else, so a locked panel becomes usable. Any earlier prefab
    /// instance is destroyed before a new one is made, which keeps at most one spawned copy.
    /// </summary>
    public void Enable() {

        disable = false;

        if(isPrefab) {

            
            if(ingamePre !=null) {
                Destroy(ingamePre);
            }
            
            if(prefab != null) {

                ingamePre = Instantiate(prefab, new Vector3(-10,-10,-1),prefab.transform.rotation);

                // The instance is spawned at a placeholder position and then reparented, and the
                // local position set afterwards decides where it really appears.
                ingamePre.transform.parent = GameObject.Find("FullBar").transform;

                ingamePre.transform.localPosition = new Vector3(-.25f,-.65f,-1);

            }

        }else {
            gameObject.GetComponent<SpriteRenderer>().sprite = org;
        }


    }

    private void OnMouseDown() {

        
    }

    /// <summary>
    /// Toggles the panel, but a disabled panel does nothing. The panel list is reloaded when it is
    /// null or empty.
    /// </summary>
    public void hideShow() {


        if(isInventory) {
            if(sps == null) {
               sps = FindObjectsOfType<ShowPanel>();
            }else {
                if(sps.Length == 0) {
                    sps = FindObjectsOfType<ShowPanel>();
                }
            }
        }
        
        if(disable == false){
            if(inventoryTR != null) {

                // If the inventory is in its visible slot (z -1 passes the test, the off-screen z
                // -50 does not), it is snapped back to (6.5,0,-1).
                if(inventoryTR.localPosition.z > -40 && gameObject.tag=="Panel") {

                    inventoryTR.localPosition = new Vector3(6.5f,0,-1);
                }

            }

            if(show == true){
                    
                    if(!isPrefab) {

                        // Hiding moves the chart by a relative offset of 20 in x and -50 in z,
                        // while showing places it exactly at ScreenPos. That way a hide followed
                        // by a show always returns it to the anchor.
                        StarChart.transform.position = StarChart.transform.position + new Vector3(20,0,-50);
                    
                    }else {

                        Disable();
                    }

            }else{

                    if(!isPrefab) {

                        StarChart.transform.position = ScreenPos.transform.position;
                    
                    }else {

                        Enable();
                    }
                if(isInventory) {
                    // When the inventory panel opens and the inventory is not at x 6.5, the
                    // inventory is moved there if any non-inventory panel is currently shown.
                    if(inventoryTR.localPosition.x != 6.5f) {
                        foreach (ShowPanel S in sps) {

                        if(!(S.isInventory) && S.show) {
                            inventoryTR.localPosition = new Vector3(6.5f,0,-1);

                            break;
                        }

                        }
                    }
                }
            }

            show = !show;
        }

    }

    /// <summary>
    /// Forces the state: true shows only if hidden, false hides only if shown. For the inventory
    /// panel with the inventory at x 6.5, a false call also applies the hide offset and sets show
    /// to false whether or not it was shown.
    /// </summary>
    public void hideShow(bool showPanel) {
        if(showPanel) {
            if(show == false){

                 StarChart.transform.position = ScreenPos.transform.position;

                Enable();

                show = !show;
                
            }
        }else {
            if(show == true){

                 StarChart.transform.position = StarChart.transform.position + new Vector3(20,0,-50);
                 Disable();
                show = !show;
            }

            if(isInventory) {
                  if(inventoryTR.localPosition.x == 6.5f) {

                      StarChart.transform.position = StarChart.transform.position + new Vector3(20,0,-50);
                      Disable();
                      show = false;
                  }
            }
        }
    }
}
