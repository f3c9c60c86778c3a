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
        if (plt != null)
        {
            var sv = FindObjectOfType<SaveLoad>();
            int pl = 20;
            sv.SaveToFile(true, sv.folderName + sv.fileName);
            sv.SwapScenes("underworld", false, pl);
            plt.underworld = pl;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
