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
        GameObject Wheel = GameObject.Find("Main Camera");
        Wheel.transform.position = new Vector3(63, Wheel.transform.position.y, Wheel.transform.position.z);
    }
}
