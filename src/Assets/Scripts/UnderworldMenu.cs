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
        int mNum = -1;
        if (ps != null) {
            if (ps.underworld < -50) ps.underworld = -1;
            mNum = ps.underworld + 1;
            if (mNum >= 0 && mNum <= 12) {
                if (mNum == 0) {
                    save.SaveToFile(true, save.folderName + save.fileName);
                }
                save.SwapScenes("underworld",false, mNum);
            }
            ps.underworld = mNum;
            
        }
    }
}
