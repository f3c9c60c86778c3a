/*
 * Tints a group of sprites when a dye item held by the mouse is released over this object, uses up
 * one dye, and remembers which dye was applied so it can be saved and reapplied later. Start looks
 * up the named sprite renderers, builds the dye name list and finds the MouseItem. Update watches
 * for a left-button release while the cursor is over this collider. LoadIn replays a stored dye
 * without using one up, and Save returns the last dye applied. A dye's position in the name list
 * is also its index into the color array, so the two must stay in the same order.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
    /// <summary>
    /// Read with the same index as the dye names built in Start, so it needs at least eight entries
    /// for every dye to have a color.
    /// </summary>
    public Color[] color;
    public string[] spr;
    SpriteRenderer[] spriteR;
    MouseItem mi;
    bool mouseOver;
    /// <summary>
    /// Last dye applied. It stays "none" until a dye is used or loaded, and Save returns it.
    /// </summary>
    string sve = "none";
    string[] dys;
    void Start()
    {
        spriteR = new SpriteRenderer[spr.Length];
        for (int i = 0; i < spr.Length; i++)
        {
            GameObject o = GameObject.Find(spr[i]);
            if (o != null)
            {
                spriteR[i] = o.GetComponent<SpriteRenderer>();
            }
        }
        dys = new string[] { "dyegold", "dyeblue", "dyered", "dyeyellow", "dyepurple", "dyesilver", "dyegreen", "dyecopper" };

        mi = FindObjectOfType<MouseItem>();
    }

    void Update()
    {
        if (mi == null)
        {
            // Start is run again to look everything up a second time when no MouseItem was found
            // the first time.
            Start();
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (mouseOver)
            {
                for (int i = 0; i < dys.Length; i++)
                {
                    if (dys[i] == mi.ItemName)
                    {
                        // The dye is recorded before tinting, so Save always reports the most
                        // recent dye.
                        sve = mi.ItemName;
                        foreach (SpriteRenderer c in spriteR)
                        {
                            if (c != null)
                            {
                                c.color = color[i];
                            }
                        }
                        gameObject.GetComponent<SpriteRenderer>().color = color[i];
                        Transform tr = transform.Find("r_fore_arm");
                        if (tr != null)
                        {
                            SpriteRenderer spt = tr.gameObject.GetComponent<SpriteRenderer>();
                            if (spt != null)
                            {
                                spt.color = color[i];
                            }
                        }
                        // One dye is used up each time one is applied.
                        mi.quantity -= 1;
                    }
                }
                // This runs after any release over this object, whether or not the held item
                // matched a dye.
                mi.Reset();
                mi.capture = false;
            }
        }
    }
    public void LoadIn(string code)
    {
        // Start is called first so that spriteR, dys and mi exist even if LoadIn runs before Unity
        // has called Start.
        Start();

        // The code is stored even when it matches no dye, so an unknown code comes back unchanged
        // from Save.
        sve = code;
        for (int i = 0; i < dys.Length; i++)
        {
            if (dys[i] == code)
            {
                foreach (SpriteRenderer c in spriteR)
                {
                    if (c != null)
                    {
                        c.color = color[i];
                    }
                }
                gameObject.GetComponent<SpriteRenderer>().color = color[i];
                Transform tr = transform.Find("r_fore_arm");
                if (tr != null)
                {
                    SpriteRenderer spt = tr.gameObject.GetComponent<SpriteRenderer>();
                    if (spt != null)
                    {
                        spt.color = color[i];
                    }
                }
            }
        }
    }


    public string Save()
    {
        return sve;
    }
    void OnMouseOver()
    {
        // Capture is set on the shared MouseItem while the cursor is over this object and cleared
        // when it leaves.
        mi.capture = true;
        mouseOver = true;
    }
    void OnMouseExit()
    {
        mi.capture = false;
        mouseOver = false;
    }
}
