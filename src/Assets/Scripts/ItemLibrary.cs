/*
 * Holds the game's item and display tables and keeps them across scene loads. Each lookup returns
 * the first entry whose ItemName matches, or null when none does.
 */
using UnityEngine;

public class ItemLibrary : MonoBehaviour
{
    public GameItem[] Items;
    public DisplayItem[] Displayables;

    void Start()
    {

    }

    private void Awake()
    {
        // Keeps this object, with its tables, alive when a new scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public GameItem GetItemByName(string name)
    {
        foreach (GameItem i in Items)
        {
            if (i.ItemName == name)
            {
                // An empty DisplayName is filled in on the stored entry itself, so later lookups
                // see the copied name.
                if (i.DisplayName == "") { i.DisplayName = i.ItemName; }
                return i;
            }
        }
        return null;
    }

    public DisplayItem GetDisplayByName(string name)
    {
        foreach (DisplayItem i in Displayables)
        {
            if (i.ItemName == name)
            {
                return i;
            }
        }
        return null;
    }
}
