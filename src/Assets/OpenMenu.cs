using UnityEngine;

public class OpenMenu : MonoBehaviour
{
    public GameObject menu;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnMouseDown() {

        

        // Only one menu stays open: an existing help menu is destroyed together with its parent.
        HelpMenu h = FindObjectOfType<HelpMenu>();

        if(h !=null) {
            Destroy(h.transform.parent.gameObject);
        }

        // The menu spawns 2.33 units along z from the object named Camera.
        GameObject g = Instantiate(menu, GameObject.Find("Camera").transform.position + new Vector3(0,0,2.33f),menu.transform.rotation);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
