/*
 * Creates pop-ups at the mouse cursor. CreateMessage makes a text bubble sized to its text.
 * CreateBubble lays out item icons in rows of four, with optional progress circles that compare
 * held amounts with required ones. The camera, inventory and item library are cached in Start, and
 * the camera is looked up again wherever it may still be null. Icons appear only for items the
 * inventory has discovered and the library has a sprite for.
 */
using UnityEngine;

public class notifyMessage : MonoBehaviour
{

    public GameObject prefab;
    public GameObject bubble;
    public Camera cmra;
    private InventorySquares inv;
    private ItemLibrary library;

    // Start is called before the first frame update
    void Start()
    {

        if(cmra==null) {
            cmra = GameObject.Find("Camera").GetComponent<Camera>();
        }

        inv = FindObjectOfType<InventorySquares>();
        library = FindObjectOfType<ItemLibrary>();

    }

    public void CreateMessage(string text, float y=0)
    {
        if(cmra==null) {
            cmra = GameObject.Find("Camera").GetComponent<Camera>();
        }
        
        
        Vector2 pos = Input.mousePosition;

        // Spawned objects are placed at z -30 so they show in front of the scene. y lets callers
        // raise the message.
        Vector3 wPos = cmra.ScreenToWorldPoint(pos);

        wPos.z=-30;

        wPos.y+=y;

        GameObject g = Instantiate(prefab,wPos, prefab.transform.rotation);

        CustomText ctp = g.transform.Find("OnlyText").GetComponent<CustomText>();

        // Widens the background by text length / 4.75 and moves the text left by text length / 9,
        // e.g. 19 characters add 4 to the width and move the text about 2.1 units left.
        g.GetComponent<SpriteRenderer>().size = g.GetComponent<SpriteRenderer>().size + new Vector2(text.Length / 4.75f, 0);

        g.transform.Find("OnlyText").localPosition = g.transform.Find("OnlyText").localPosition - new Vector3(text.Length / 9f, 0, 0);

        ctp.Text = text;

        // Reset is called after Text is set so the text is redrawn with the new string.
        ctp.Reset();


    }

    /// <summary>
    /// With check2d set, nothing is drawn while MouseItem.CheckForUI() returns true. In that branch
    /// a progress circle is set up only for discovered items. In the other branch it is set up for
    /// every entry. Circles need values to have the same length as text.
    /// </summary>
    public void CreateBubble(string[] text, bool check2d = false, int[] values=null)
    {
        if(check2d) {
            if(!FindObjectOfType<MouseItem>().CheckForUI()) {

                if(cmra==null) {
                    cmra = GameObject.Find("Camera").GetComponent<Camera>();
                }
                
                
                Vector2 pos = Input.mousePosition;

                Vector3 wPos = cmra.ScreenToWorldPoint(pos);

                wPos.z=-30;

                // With more than four items the block starts text.Length / 4 rows higher, e.g. 6
                // items start one row up.
                if(text.Length> 4) {

                    int p = text.Length / 4;

                    wPos.y = wPos.y + p;
                }

                for(int i = 0; i < text.Length; i++){

                    // Every fourth item starts a new row: one unit down, and x moves back by 4 to
                    // undo the four +1 steps, e.g. item 4 of 6 returns to the first column.
                    if(i%4==0 && i>0) {
                        wPos.y = wPos.y  -1;
                        wPos.x = wPos.x - 4;
                    }

                    // Bubbles use the rotation of the message prefab, not their own.
                    GameObject g = Instantiate(bubble,wPos, prefab.transform.rotation);

                    GameItem GI = library.GetItemByName(text[i]);

                    Sprite s = GI != null ? GI.InventoryImage : null;

                    Color c = new Color(1,1,1,1);
                    if (GI != null && GI.ColorOver){
                        c = GI.Color;
                    }

                    if(s != null && inv.HasDiscovered(text[i])) {

                        g.transform.Find("Item").gameObject.GetComponent<SpriteRenderer>().sprite = s;
                        g.transform.Find("Item").gameObject.GetComponent<SpriteRenderer>().color = c;

                        g.transform.Find("Item").localScale = new Vector3(.3f,.3f,.3f);

                        if(values != null) {

                            if(text.Length==values.Length) {

                                int total = inv.TotalCount(text[i]);
                                
                                // Setup receives the held total and the required amount for the
                                // same index, e.g. holding 3 of 5 needed.
                                g.transform.Find("circle").gameObject.GetComponent<CircleProgress>().Setup(total,values[i]);

                            }
                        }
                    }

                    wPos.x += 1;
                }
            }
        }else {

                if(cmra==null) {
                    cmra = GameObject.Find("Camera").GetComponent<Camera>();
                }
                
                
                Vector2 pos = Input.mousePosition;

                Vector3 wPos = cmra.ScreenToWorldPoint(pos);

                wPos.z=-30;

                if(text.Length> 4) {

                    int p = text.Length / 4;

                    wPos.y = wPos.y + p;
                }

                for(int i = 0; i < text.Length; i++){

                    if(i%4==0 && i>0) {
                        wPos.y = wPos.y  -1;
                        wPos.x = wPos.x - 4;
                    }

                    GameObject g = Instantiate(bubble,wPos, prefab.transform.rotation);

                    GameItem GI = library.GetItemByName(text[i]);

                    Color c = new Color(1,1,1,1);
                    

                    Sprite s = null;

                    if(GI != null) {
                        s = GI.InventoryImage;
                        if (GI.ColorOver){
                            c = GI.Color;
                        }
                    }

                    if(s != null && inv.HasDiscovered(text[i])) {

                        g.transform.Find("Item").gameObject.GetComponent<SpriteRenderer>().sprite = s;
                        g.transform.Find("Item").gameObject.GetComponent<SpriteRenderer>().color =c;

                        g.transform.Find("Item").localScale = new Vector3(.3f,.3f,.3f);
                        
                    }

                    if(values != null) {

                        if(text.Length==values.Length) {

                            int total = inv.TotalCount(text[i]);
                            
                            g.transform.Find("circle").gameObject.GetComponent<CircleProgress>().Setup(total,values[i]);

                        }
                    }

                    wPos.x += 1;
                }
            
        }
    }

    /// <summary>
    /// Converts 0–255 channel values to Unity's 0–1 range, e.g. 128 becomes about 0.502.
    /// </summary>
    public Color FromValue(int r, int g, int b, int a) {

        return new Color(r/255f,g/255f,b/255f,a/255f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
