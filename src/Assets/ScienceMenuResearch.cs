/*
 * Drives one clickable research tile: it shows the resource item's icon, tints the tile by
 * research state, and on click spends inventory items and experience to mark a research done.
 * Start gets the item library, inventory and experience holder (Consume) from the CodeSource
 * object, and finds the research status and message helpers in the scene. Every mouse handler
 * reads that shared state, so Start must run before any of them. meetsReq and Missing both check
 * requiredTech against researchStatus, and OnMouseDown relies on them to gate a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScienceMenuResearch : MonoBehaviour
{
    public string ResearchName = "";
    public string ResourceItem = "";
    public AudioClip clip;
    public int Quantity;
    public int Experience;
    public string[] requiredTech;
    public SpriteRenderer renderer;
    public SpriteRenderer rColor;

    public Color Red;
    public Color Green;

    private ItemLibrary library;
    private InventorySquares inventory;
    private researchStatus status;
    private notifyMessage nfym;
    private Consume consume;


    // Start is called before the first frame update
    void Start()
    {
        // The "CodeSource" object must exist in the scene, or GetComponent is called on null and
        // Start throws.
        CodeSource code = GameObject.Find("CodeSource").GetComponent<CodeSource>();

        nfym = FindObjectOfType<notifyMessage>();

        consume = code.GetConsume();

        library = code.GetItems();

        inventory = code.GetInv();

        status = FindObjectOfType<researchStatus>();

        GameItem GI = library.GetItemByName(ResourceItem);

        if(GI!=null) {
            Sprite s = GI.InventoryImage;

            // The item's icon is used only when the renderer has no sprite, so a sprite set in the
            // editor takes priority.
            if (s != null && renderer.sprite == null) {

                renderer.sprite = s;

                Color c = new Color(1, 1, 1, 1);
                // The tint is applied only for items flagged ColorOver, otherwise the renderer
                // keeps its own color.
                if (GI.ColorOver){
                    c = GI.Color;
                    renderer.color = c;
                }
            }
        }

        // Initial tint: green once researched, grey and partly transparent while a prerequisite is
        // missing, otherwise left as set in the editor.
        if (status.CheckResearch(ResearchName))
        {
            rColor.color = Green;
        }
        else 
        {
            if(!meetsReq()) {
                rColor.color = new Color(0.7f,0.7f,0.7f,0.7f);
            }
        }
    }


 /// <summary>
 /// True only when every entry in requiredTech is already researched; an empty array returns true.
 /// It returns at the first missing entry.
 /// </summary>
 public bool meetsReq()
    {
        bool good = true;

        for (int i = 0; i < requiredTech.Length; i++)
        {
            good = status.CheckResearch(requiredTech[i]);
            if (!good)
            {
                return false;
            }
        }
        return good;
    }

   /// <summary>
   /// Returns the first requirement, in array order, that is not yet researched, or the literal
   /// "none" when all are done. OnMouseDown puts this name into its message.
   /// </summary>
   public string Missing() {
        for (int i = 0; i < requiredTech.Length; i++)
        {
            if (!status.CheckResearch(requiredTech[i]))
            {
                return requiredTech[i];
            }
        }
        
        return "none";

    }




    /// <summary>
    /// Hover preview of affordability. The tile turns green when the items are held and experience
    /// is strictly greater than Experience. A click needs only xp &gt;= Experience, so with xp
    /// equal to Experience the tile shows red but the purchase still succeeds.
    /// </summary>
    private void OnMouseEnter() {

        if(meetsReq()) {
            if (!status.CheckResearch(ResearchName)) {

                if (ResourceItem != ""){
                    if (inventory.HasItem(ResourceItem,Quantity) && consume.xp > Experience) {

                        rColor.color = Green;

                    }else {

                        rColor.color = Red;
                    }
                }else {
                    // With no ResourceItem set, only experience decides the color.
                    if ( consume.xp > Experience) {

                        rColor.color = Green;

                    }else {

                        rColor.color = Red;
                    }

                }

            }
        }else {
            rColor.color = new Color(0.7f,0.7f,0.7f,0.7f);
        }

    }

    /// <summary>
    /// Restores the resting tint: green if researched, white if available, grey if still locked.
    /// </summary>
    private void OnMouseExit() {
       if (!status.CheckResearch(ResearchName)) {

           if(meetsReq()) {

              rColor.color = new Color(1,1,1,1);
           }else {
            rColor.color = new Color(0.7f,0.7f,0.7f,0.7f);

           }

       }else {
        rColor.color = Green;
       }
    }


    /// <summary>
    /// Nothing happens on a click once the research is done. Otherwise the checks run in order:
    /// prerequisites, then items held, then experience, and only then are the items removed.
    /// </summary>
    private void OnMouseDown() {

        if(!meetsReq()) {

            nfym.CreateMessage("Research " + Missing() + " ");
            return;

        }
        if (!status.CheckResearch(ResearchName)) {

            if(ResourceItem != "") {

                if(inventory.HasItem(ResourceItem,Quantity)) {

                    if(consume.xp>=Experience) {
                        // Experience is deducted and the research recorded only if RemoveItem
                        // reports success, so a failed removal leaves everything unchanged.
                        if(inventory.RemoveItem(ResourceItem,Quantity)) {

                            consume.xp-= Experience;
                            status.SetResearch(ResearchName);
                            nfym.CreateMessage("research completed! ");

                            if(clip!=null) {
                                // The clip plays through a shared "SoundFX" AudioSource, which
                                // replaces any clip already loaded on it.
                                GameObject.Find("SoundFX").GetComponent<AudioSource>().clip = clip;

                                GameObject.Find("SoundFX").GetComponent<AudioSource>().Play();

                            }
                        }
                    }else {
                        nfym.CreateMessage("Need " + Experience.ToString() + " Experience ");
                        return;
                    }

                }else {

                    // When the items are missing, a bubble shows the required item and Quantity,
                    // e.g. Quantity 5 gives a progress circle set up with the held total against
                    // 5.
                    nfym.CreateBubble(new string[]{ResourceItem},false,new int[]{Quantity});

                }

            }
            else {
                // Research with no resource item costs experience only.
                if( consume.xp>=Experience) {

                    consume.xp-=Experience;
                    status.SetResearch(ResearchName);
                    nfym.CreateMessage("research completed! ");

                    if(clip!=null) {
                        GameObject.Find("SoundFX").GetComponent<AudioSource>().clip = clip;

                        GameObject.Find("SoundFX").GetComponent<AudioSource>().Play();

                    }
                }else {
                        nfym.CreateMessage("Need " + Experience.ToString() + " Experience ");
                        return;
                }

            }
              
            
        }



    }

    // Update is called once per frame
    void Update()
    {

        
    }
}
