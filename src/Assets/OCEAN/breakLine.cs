using static CustomText;
using UnityEngine;

/// <summary>
/// Holds only a Prefab reference and has no per-frame behaviour.
/// </summary>
public class breakLine : MonoBehaviour
{
    public GameObject Prefab;
    bool broken = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
