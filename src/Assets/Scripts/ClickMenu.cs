using UnityEngine;

public class ClickMenu : MonoBehaviour
{
    public string Menu;
    MenuControl contr;
    MouseItem mouseItem;
    // Start is called before the first frame update
    void Start()
    {
        mouseItem = FindObjectOfType<MouseItem>();
        contr = FindObjectOfType<MenuControl>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseDown()
    {
        contr.ChangeMenu(Menu);
    }
    /// <summary>
    /// Hovering while holding anything other than "empty" switches the menu without a click.
    /// </summary>
    void OnMouseEnter()
    {
        // Looked up again when Start found none.
        if (mouseItem == null)
        {
            mouseItem = FindObjectOfType<MouseItem>();
        }
        if (mouseItem.ItemName != "empty")
        {
            contr.ChangeMenu(Menu);
        }
    }
}
