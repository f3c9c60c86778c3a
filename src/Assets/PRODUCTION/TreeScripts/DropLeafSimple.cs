using UnityEngine;

public class DropLeafSimple : MonoBehaviour
{
    public float Rotate;
    public float Accelerate;
    public Vector3 fall;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void FixedUpdate()
    {
        transform.Rotate(Vector3.forward * Rotate * Time.deltaTime);
        transform.position += fall * Time.deltaTime;
        // fall is scaled by Accelerate every physics step. Above 1 it speeds up, below 1 it slows
        // down, and 1 keeps it constant.
        fall = new Vector3(fall.x * Accelerate, fall.y * Accelerate, fall.z * Accelerate);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
