using UnityEngine;

public class ChoiceJupiter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseUp() {
        GameObject camera = GameObject.Find("Camera");
        // Only the x moves to 80; y and z are kept. GameObject.Find matches active objects by
        // exact name.
        camera.transform.position = new Vector3(80,camera.transform.position.y,camera.transform.position.z);
        GameObject.Find("TextS").GetComponentInChildren<CustomText>().Reset();
        GameObject.Find("TextS").GetComponentInChildren<CustomText>().scName = "starsTravel";
        // The name must match the scene object exactly, including the space and the brackets.
        GameObject.Find("robo (1)").GetComponent<Animator>().Play("stars");
    }
}
