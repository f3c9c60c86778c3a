using UnityEngine;

public class rotateToFactory : MonoBehaviour
{
    public GameObject Center;
    public float speed;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns speed degrees each frame, so the rate depends on frame rate.
        transform.RotateAround(Center.transform.position, transform.forward, speed);
    }
}
