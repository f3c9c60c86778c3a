/*
 * Shows this object's text in the shared InfoText panel when the mouse enters it. With enableBox
 * set, the text appears only when the object's x lies on one side of Box: left of it when LessThan
 * is true, right of it otherwise.
 */
using UnityEngine;

public class DisplayInfo : MonoBehaviour
{
    public string text = "";
    /// <summary>
    /// A world-space x threshold; when the position equals it, nothing is shown in either mode.
    /// </summary>
    public float Box;
    public bool enableBox;

    public bool LessThan = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnMouseEnter()
    {
        if (enableBox)
        {
            if (LessThan)
            {
                if (transform.position.x < Box)
                {
                    GameObject.Find("InfoText").GetComponent<InfoText>().SetText(text);
                }
            }
            else
            {
                if (transform.position.x > Box)
                {
                    GameObject.Find("InfoText").GetComponent<InfoText>().SetText(text);
                }
            }
        }
        else
        {
            GameObject.Find("InfoText").GetComponent<InfoText>().SetText(text);
        }
    }
    
    private void OnMouseDown()
    {
       
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
