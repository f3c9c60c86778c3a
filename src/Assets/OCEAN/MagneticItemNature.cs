/*
 * Looks up ItemName in the scene's ItemLibrary at start to pick a sprite and tint. Once Target is
 * assigned, the object glides toward it and destroys itself when it arrives.
 */
using UnityEngine;

public class MagneticItemNature : MonoBehaviour
{
    public GameObject Target;
    public string ItemName = "corn";
    SpriteRenderer rend;
    ItemLibrary library;
    // Start is called before the first frame update
    void Start()
    {
        rend = gameObject.GetComponent<SpriteRenderer>();
        library = FindObjectOfType<ItemLibrary>();
        GameItem item = library.GetItemByName(ItemName);
        // If the item is not found, the sprite stays null and the tint stays white.
        Sprite toUse = null;
        Color col = new Color(1,1,1,1);
        if (item != null)
        {
            // MagneticImage is preferred, and InventoryImage is used when it is missing. The
            // item's Color is applied only when ColorOver is set.
            toUse = item.MagneticImage;
            if (toUse == null)
            {
                toUse = item.InventoryImage;
            }
            if (item.ColorOver)
            {
                col = item.Color;
            }
        }
        rend.sprite = toUse;
        rend.color = col;
    }

    // Update is called once per frame
    void Update()
    {
        if (Target != null)
        {
            // Each frame closes 7.5·deltaTime of the gap. The 0.2 threshold is needed because lerp
            // never reaches the target exactly.
            transform.position = Vector3.Lerp(transform.position, Target.transform.position, 7.5f * Time.deltaTime);
            if (Vector3.Distance(transform.position, Target.transform.position) < 0.2f)
            {
                Destroy(gameObject);
            }
        }
    }
}
