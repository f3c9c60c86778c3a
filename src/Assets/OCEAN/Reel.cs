using UnityEngine;
using static CustomText;

public class Reel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void SendOut()
    {
        // Each call drops the reel another 10 local units, and repeated calls add up.
        transform.localPosition += new Vector3(0, -10.0f, 0);
    }
    public void ReelIn()
    {
        
    }
}
