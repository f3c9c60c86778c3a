using UnityEngine;

public class menuExitChoose : MonoBehaviour
{
    toSpace t;

    // Start is called before the first frame update
    void Start()
    {
        t = FindObjectOfType<toSpace>();
    }

    private void OnMouseDown() {

        // Moves the object named Choose to (-2,0,6) and clears toSpace.show.
        GameObject.Find("Choose").transform.position = new Vector3(-2,0,6);
        t.show = false;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
