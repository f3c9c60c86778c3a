/*
 * Descends one underworld level when clicked, as long as shotHit's hp is zero or more. It saves
 * the game, raises PlanetSelect's underworld depth by one and swaps to the underworld scene only
 * for depths 0 to 12.
 */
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
            int depth = -1; 

            if (ps != null)
            {
                sl.SaveToFile(false, sl.folderName + sl.fileName);


                depth = ps.underworld + 1;

                // Deeply negative values collapse to -1: an underworld of -999 gives -998, which
                // becomes -1 and triggers no scene swap.
                if(depth < -50)
                {
                    depth = -1;
                }

                if (depth >= 0 && depth <= 12)
                {
                    sl.SavePlayerInfo("UNDERWORLD", -1);
                    sl.SavePlayerInfo("TOSURFACE", depth);
                    sl.SwapScenes("underworld", false, depth);
                }

                // The new depth is stored even when it is out of range and no swap happened.
                ps.underworld = depth;
            }

            
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
