/*
 * On mouse release, replaces any open star info panel with a new one spawned from MenuStarGo and
 * fills in this star's name and fuel cost.
 */
using UnityEngine;

public class ClickSelectStar : MonoBehaviour
{
    public string StarName;
    public float dist;
    public GameObject MenuStarGo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnMouseUp()
    {
        if (MenuStarGo != null)
        {
            ShowInfoStar shownInfo = FindObjectOfType<ShowInfoStar>();
            if (shownInfo != null)
            {
                // The old panel's grandparent object is destroyed, so only one info panel is open
                // at a time.
                Destroy(shownInfo.transform.parent.parent.gameObject);
            }
            ShowInfoStar info = Instantiate<GameObject>(MenuStarGo, new Vector3(0f, 0f, -25.8F), MenuStarGo.transform.rotation).GetComponentInChildren<ShowInfoStar>();
            info.nameCT.Text = "Star Name: " + StarName;
            // Fuel cost is the distance times 11; for example, dist 2.5 gives 27.5.
            info.fuelCT.Text = "Fuel Cost: " + (dist*11);
            info.fuelCost = dist * 11f;
            info.StarName = StarName;
        }
    }
}
