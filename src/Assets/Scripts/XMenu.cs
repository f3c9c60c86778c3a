using UnityEngine;

// any menu that must be deactivated
public class XMenu : MonoBehaviour
{
    /// <summary>
    /// Plain data holder; this component has no behavior of its own.
    /// </summary>
    public bool isInventory = false;
    public string MenuName = "";

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
