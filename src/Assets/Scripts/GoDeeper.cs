using UnityEngine;

public class GoDeeper : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnMouseUp()
    {

        if (FindObjectOfType<shotHit>().hp >= 0)
        {

            PlanetSelect ps = FindObjectOfType<PlanetSelect>();
            if (ps != null) { ps.overrideUnderworld = false; }
            SaveLoad sl = FindObjectOfType<SaveLoad>();
            int go = -1; 

            if (ps != null)
            {
                sl.SaveToFile(false, sl.folderName + sl.fileName);


                go = ps.underworld + 1;

                if(go < -50)
                {
                    go = -1;
                }

                if (go >= 0 && go <= 12)
                {
                    sl.SavePlayerInfo("UNDERWORLD", -1);
                    sl.SavePlayerInfo("TOSURFACE", go);
                    sl.SwapScenes("underworld", false, go);
                }

                ps.underworld = go;
            }

            
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
