using UnityEngine;

public class PortalCastleTime : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    private void OnMouseDown()
    {
        var plt = FindObjectOfType<PlanetSelect>();
        // Does nothing without a PlanetSelect. It saves first, then swaps to underworld level 20.
        if (plt != null)
        {
            var sv = FindObjectOfType<SaveLoad>();
            int level = 20;
            sv.SaveToFile(true, sv.folderName + sv.fileName);
            sv.SwapScenes("underworld", false, level);
            plt.underworld = level;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
