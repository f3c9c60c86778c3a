using UnityEngine;

public class PortalEpilogue : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    private void OnMouseDown()
    {
        var sl = FindObjectOfType<SaveLoad>();
        // Clears kept objects and stores "empty" with -1 before loading Epilogue.
        new died().DestroyDont();
        sl.SavePlayerInfo("empty", -1);
        sl.SwapPrep();
        sl.SwapScenes("Epilogue", false, -999);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
