using UnityEngine;

public class destroyAfterTime : MonoBehaviour
{
    public float Time = 1;

    // Start is called before the first frame update
    void Start()
    {
        // Destroys the object Time seconds after Start. This field hides UnityEngine.Time inside
        // the class.
        Destroy(gameObject, Time);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
