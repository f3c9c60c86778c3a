/*
 * Changes the cursor when the mouse hovers over this object. It shows "fish" when the hand is
 * empty and fishing gear can be equipped, and goes back to "n" on exit if the hand is still empty.
 */
using UnityEngine;
using static CustomText;

public class ShowHook : MonoBehaviour
{
    MouseItem mi;
    equipInfo ei;
    // Start is called before the first frame update
    void Start()
    {
        mi = FindObjectOfType<MouseItem>();
        ei = FindObjectOfType<equipInfo>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseOver()
    {
        // The lookups are repeated here because Start may have run before MouseItem or equipInfo
        // existed in the scene.
        if (mi == null)
        {
            mi = FindObjectOfType<MouseItem>();
        }
        if (ei ==null)
        {
            ei = FindObjectOfType<equipInfo>();
        }
        if (mi.ItemName == "empty" && ei.CanEquip("fish"))
        {
            
            mi.SetCursor("fish");

        }
    }
    private void OnMouseExit()
    {
        if (mi == null)
        {
            mi = FindObjectOfType<MouseItem>();
        }
        if (ei == null)
        {
            ei = FindObjectOfType<equipInfo>();
        }
        if (mi.ItemName == "empty")
        {
            mi.SetCursor("n");
        }
    }
}
