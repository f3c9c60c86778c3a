using UnityEngine;

/// <summary>
/// Holds only dist; Drop and the Unity callbacks do nothing.
/// </summary>
public class leafDrop : MonoBehaviour
{
    public float dist = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Drop() {
         
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
