/*
 * Each click raises the PlanetSelect underworld counter by one and, for levels 0 to 12, swaps to
 * the underworld scene at that level, saving first when the level is 0.
 */
using UnityEngine;
using AdvancedRPG;

public class UnderworldMenu : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseDown() {
        PlanetSelect ps = FindObjectOfType<PlanetSelect>();
        SaveLoad save = FindObjectOfType<SaveLoad>();
        int level = -1;
        if (ps != null) {
            // Values below −50 count as −1, so −100 gives level 0; a counter of 12 becomes 13,
            // which is stored without a swap.
            if (ps.underworld < -50) ps.underworld = -1;
            level = ps.underworld + 1;
            if (level >= 0 && level <= 12) {
                if (level == 0) {
                    save.SaveToFile(true, save.folderName + save.fileName);
                }
                save.SwapScenes("underworld",false, level);
            }
            ps.underworld = level;
            
        }
    }
}
