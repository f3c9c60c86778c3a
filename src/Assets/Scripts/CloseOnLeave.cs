/*
 * Finds the mouse item and the chest's HidePanel and ShowPanel, and scales two horizontal pixel
 * limits to the screen width. Its hover and update handlers are empty.
 */
using UnityEngine;

public class CloseOnLeave : MonoBehaviour
{
    MouseItem mi;
    HidePanel panel;
    ShowPanel showPanel;
    float xmin = 300f;
    float xmax = 1000f;

    // Start is called before the first frame update
    void Start()
    {
        mi = FindObjectOfType<MouseItem>();
        // The chest is looked for under circleChest when that object exists, and otherwise by name
        // anywhere in the scene.
        GameObject circle = GameObject.Find("circleChest");
        if (circle != null)
        {
            panel = circle.transform.Find("chest").GetComponent<HidePanel>();
            showPanel = circle.transform.Find("chest").GetComponent<ShowPanel>();
        }
        else
        {
            panel = GameObject.Find("chest").GetComponent<HidePanel>();
            showPanel = GameObject.Find("chest").GetComponent<ShowPanel>();
        }
        // The limits assume a screen 1600 pixels wide; on an 800-pixel screen the factor is 0.5,
        // which gives xmin 150 and xmax 500.
        float scaleFactor = (float)(Screen.width) / 1600;
        xmin = xmin * scaleFactor;
        xmax = xmax * scaleFactor;
    }
    void OnMouseExit()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
}
