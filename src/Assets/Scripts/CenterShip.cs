using UnityEngine;

public class CenterShip : MonoBehaviour
{
    public float Speeed = 1f;
    public bool play = false;
    public Transform location;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (play)
        {
            // Lerping from the current position each frame eases in, slowing as the ship nears
            // location.
            transform.position = Vector3.Lerp(transform.position, location.position, Speeed * Time.deltaTime);
        }
    }
}
