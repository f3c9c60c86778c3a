using UnityEngine;

public class BringStarMap : MonoBehaviour
{
    public GameObject panel;
    public int layer;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void OnMouseDown()
    {
        Instantiate(panel, new Vector3(57, 0.7f, -25f), panel.transform.rotation);
        // The previous front sorting layer of scrollmask is kept in layer before it is set to 0.
        layer = GameObject.Find("scrollmask").gameObject.GetComponent<SpriteMask>().frontSortingLayerID;
        GameObject.Find("scrollmask").gameObject.GetComponent<SpriteMask>().frontSortingLayerID = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
