/*
 * Passes a mouse release on to the tradeMenu on this object's grandparent, sending its buybutton
 * and direct flags to SetPage.
 */
using UnityEngine;

public class changeTradePage : MonoBehaviour
{
    public bool buybutton = true;
    public bool direct = true;
    void Start()
    {
        
    }

    void OnMouseUp()
    {
        gameObject.transform.parent.parent.GetComponent<tradeMenu>().SetPage(buybutton,direct);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
