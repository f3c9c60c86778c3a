using UnityEngine;

public class toStars : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseUp()
    {
        GameObject mainCamera = GameObject.Find("Main Camera");
        // Moves the camera to x = 63 and keeps its y and z.
        mainCamera.transform.position = new Vector3(63, mainCamera.transform.position.y, mainCamera.transform.position.z);
    }
}
