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
            ShowInfoStar sis = FindObjectOfType<ShowInfoStar>();
            if (sis != null)
            {
                Destroy(sis.transform.parent.parent.gameObject);
            }
            ShowInfoStar SIS = Instantiate<GameObject>(MenuStarGo, new Vector3(0f, 0f, -25.8F), MenuStarGo.transform.rotation).GetComponentInChildren<ShowInfoStar>();
            SIS.nameCT.Text = "Star Name: " + StarName;
            SIS.fuelCT.Text = "Fuel Cost: " + (dist*11);
            SIS.fuelCost = dist * 11f;
            SIS.StarName = StarName;
        }
    }
}
