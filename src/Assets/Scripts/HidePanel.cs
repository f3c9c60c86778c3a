/*
 * Clickable panel tab that opens its own panel and closes the others, and also opens it when an
 * item is dragged over it. Start caches the inventory's parent transform and the MouseItem. Hide
 * walks every object tagged "Panel" and then toggles this object's ShowPanel. The hitOnce flag,
 * set by Hide and cleared on mouse exit, keeps a drag from toggling the panel again on every frame
 * of the hover.
 */
using UnityEngine;

public class HidePanel : MonoBehaviour
{
    MouseItem mi;

    private bool hitOnce = false;
    
    public bool isInventory;

    private Transform inventoryTR;
    private Transform sci;



    // Start is called before the first frame update
    void Start()
    {
        InventorySquares inv = FindObjectOfType<InventorySquares>();
        if(inv != null) {
           // The inventory is moved through its parent transform, so it is the parent that gets
           // repositioned later.
           inventoryTR = inv.gameObject.transform.parent;
        }

        mi = FindObjectOfType<MouseItem>();

        if(isInventory) {
            sci = GameObject.Find("ScienceMenu").transform.Find("whiteBackSCI");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDown() {

        Hide();
    }

    private void OnMouseOver() {

        // MouseItem is looked up again here in case it did not exist when Start ran.
        if(mi==null) {
            mi = FindObjectOfType<MouseItem>();
        }

        // Opens the panel only while an item is held (ItemName other than "empty"), and once per
        // entry of the cursor.
        if(mi.ItemName!="empty" && hitOnce == false) {
            Hide();

            if(inventoryTR != null) {
                if(gameObject.GetComponent<ShowPanel>() != null && !(gameObject.GetComponent<ShowPanel>().disable) && gameObject.tag == "Panel") {
                    // Snaps the inventory into its visible slot at x 6.5 beside the opened panel,
                    // but only for an enabled ShowPanel tagged "Panel".
                    inventoryTR.localPosition = new Vector3(6.5f,0,-1);
                }

            }
        }
    }

    private void OnMouseExit() {
       if(hitOnce == true) {
           hitOnce = false;
       }
    }

    /// <summary>
    /// Other shown panels are closed only when this tab is not the inventory tab, so opening the
    /// inventory leaves them open. Objects without a ShowPanel get ShowInventory.ShowHide called
    /// instead.
    /// </summary>
    public void Hide() {
        foreach (GameObject G in GameObject.FindGameObjectsWithTag("Panel")) {

            if(G != gameObject) {

                ShowPanel sp = G.GetComponent<ShowPanel>();
                if(sp != null) {

                    if (sp.show==true && isInventory==false) {

                        sp.hideShow(false);

                    }
                }else {

                    ShowInventory si = G.GetComponent<ShowInventory>();

                    if(si != null) {
                            
                            si.ShowHide();

                    }
                }
            }
        }

        ShowPanel curSp = gameObject.GetComponent<ShowPanel>();

        if(curSp !=null) {
            curSp.hideShow();
        }

        hitOnce = true;
    }

    /// <summary>
    /// This object must have a ShowPanel, since its hideShow is called without a null check. The
    /// method force-closes this panel, the gear settings and every other shown panel.
    /// </summary>
    public void HideAll() {
        UsableItem uG = new UsableItem();
        uG.CloseXobj();

        gameObject.GetComponent<ShowPanel>().hideShow(false);

        GameObject[] All = GameObject.FindGameObjectsWithTag("Panel");

        GearSettings gs = FindObjectOfType<GearSettings>();

        if(gs != null) {
            gs.Hide();
        }

        foreach (GameObject G in All) {

            if(G != gameObject) {

                ShowPanel sp = G.GetComponent<ShowPanel>();
                if(sp != null && sp.show == true) {
                        sp.hideShow(false);
                }
            }
        }
    }
}
