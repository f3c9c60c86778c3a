using UnityEngine;

// unlikely to be seen game for utilities
public class UtilityGame : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
