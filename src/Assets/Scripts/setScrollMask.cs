using UnityEngine;

public class setScrollMask : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Requires both "scrollmask" and a BringStarMap; copies that map's layer into the mask's front
    /// sorting layer.
    /// </summary>
    void OnMouseDown()
    {
        // make scroll show up on top
        GameObject.Find("scrollmask").gameObject.GetComponent<SpriteMask>().frontSortingLayerID = FindObjectOfType<BringStarMap>().layer;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
