/*
 * Lets the player feed held items into a tech's research progress by releasing the mouse over this
 * sprite. Hovering turns the sprite green and fades in the sibling background when the MouseItem's
 * ItemName is listed in Items; otherwise it turns red. Hovering also claims MouseItem.capture, so
 * only one hovered object owns the mouse. On mouse-up, if the science menu is open and the parent
 * TechProgress is under 25, each held unit calls Progress with the matching entry in values.
 */
using UnityEngine;

public class Research : MonoBehaviour
{
    public string[] Items;
    public float[] values;
    /// <summary>
    /// True while this object holds MouseItem.capture; only then does a mouse release here count.
    /// </summary>
    bool local;
    MouseItem mi;
    TechProgress tp;
    MenuControl mc;
    // Start is called before the first frame update
    void Start()
    {
        mi = FindObjectOfType<MouseItem>();
        tp = this.gameObject.transform.parent.GetComponent<TechProgress>();
        mc = FindObjectOfType<MenuControl>();
        this.transform.parent.Find("background").GetComponent<SpriteRenderer>().color = new Color(1, 1,1, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // If the MouseItem found at start is gone, it and the parent TechProgress are looked up
        // again.
        if (mi == null)
        {
            mi = FindObjectOfType<MouseItem>();
            tp = this.gameObject.transform.parent.GetComponent<TechProgress>();
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (local)
            {
                if (mc.IsOpen("science") && tp.totalProg < 25)
                {
                    int index = meetsReq();
                    if(index != -1)
                    {
                        int held = mi.quantity;
                        
                        // The loop count is the quantity at release. A unit is taken only while
                        // totalProg is at most 25, so units left after progress passes that cap
                        // are not consumed by this loop.
                        for (int i = 0; i < held; i++)
                        {
                            if (tp.totalProg <= 25)
                            {
                                mi.quantity--;
                                tp.Progress(values[index], true);
                            }
                        }

                        mi.Reset();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the index of the held item in Items, or -1 if it is not listed. values must line up
    /// with Items by index.
    /// </summary>
    int meetsReq()
    {
        int index = -1;
        for (int i = 0; i < Items.Length; i++)
        {
            if (mi.ItemName == Items[i])
            {
                index = i;
                break;
            }
        }
        return index;
    }

    private void OnMouseOver()
    {
        // Only the first hovered object claims capture, so overlapping targets don't both react.
        if (!mi.capture)
        {
            local = true;
            mi.capture = true;
        }

        if(meetsReq() != -1)
        {
            this.gameObject.GetComponent<SpriteRenderer>().color = Color.green;
            // Lerping by deltaTime moves the background a little toward opaque on each frame of
            // hovering.
            this.transform.parent.Find("background").GetComponent<SpriteRenderer>().color = Color.Lerp(this.transform.parent.Find("background").GetComponent<SpriteRenderer>().color
                , new Color(1, 1, 1, 1), Time.deltaTime);
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
            this.transform.parent.Find("background").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
    }

    private void OnMouseExit()
    {
        if (local)
        {
            local = false;
            mi.capture = false;
        }

        this.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
        this.transform.parent.Find("background").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

    }
}
