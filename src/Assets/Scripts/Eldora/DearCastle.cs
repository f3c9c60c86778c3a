using UnityEngine;

public class DearCastle : MonoBehaviour
{
    public GameObject Menu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void CloseXobj()
    {
        // Closes every open XObject before the menu opens at a fixed world position.
        XObject[] xobjs = FindObjectsOfType<XObject>();
        foreach(XObject x in xobjs)
        {
            x.Close();
        }
    }
    private void OnMouseDown()
    {
        CloseXobj();
        Instantiate(Menu, new Vector3(-274, -0.4f, -28f), Menu.transform.rotation);
    }
}
