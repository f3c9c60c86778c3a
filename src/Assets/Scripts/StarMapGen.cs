/*
 * Builds a star map under this object. If a PlanetSelect exists, each of its stars is placed at
 * its stored position using one of four prefabs. The prefab depends on the star's temples (when
 * OrderChaos is set) or on whether a save file exists for one of its planets. Each placed star's
 * ClickSelectStar gets its name and its distance to the chosen star. Without PlanetSelect, number
 * plain stars are scattered at random.
 */
using UnityEngine;

public class StarMapGen : MonoBehaviour
{
    public GameObject star;
    public GameObject starDisc;
    public GameObject starOR;
    public GameObject starCH;
    public int number;
    private int crt_num;
    public int width;
    public int height;
    public bool OrderChaos;
    // Start is called before the first frame update
    void Start()
    {
        PlanetSelect plan = FindObjectOfType<PlanetSelect>();
        if (plan != null)
        {
            foreach (TestGen.StarInfo starInfo in plan.stars)
            {
                GameObject temp = null;
                bool specialStar = false;
                if (OrderChaos)
                {
                    // The first planet in list order with temple 4 or 3 decides the prefab, with 4
                    // giving starCH and 3 giving starOR. Later planets are ignored after the
                    // break.
                    foreach (GenPlanet.planet p in starInfo.planets)
                    {
                        if (p.temple == 4)
                        {
                            temp = Instantiate(starCH, Vector3.zero, starCH.transform.rotation);
                            specialStar = true;
                            break;
                        }
                        else if (p.temple == 3)
                        {
                            temp = Instantiate(starOR, Vector3.zero, starOR.transform.rotation);
                            specialStar = true;
                            break;
                        }
                    }
                }
                // Non-special stars, and all stars when OrderChaos is off, become starDisc if any
                // planet has a save file and plain star otherwise.
                if (!specialStar){ 
                    if (CheckDiscover(starInfo))
                    {
                        temp = Instantiate(starDisc, Vector3.zero, starDisc.transform.rotation);
                    }
                    else
                    {
                        temp = Instantiate(star, Vector3.zero, star.transform.rotation);
                    }
                }
                if (temp != null)
                {
                    temp.transform.parent = this.transform;
                    temp.transform.localPosition = starInfo.position;
                    // Every prefab used here must carry ClickSelectStar.
                    ClickSelectStar cs = temp.GetComponent<ClickSelectStar>();
                    // The distance is measured between stored positions, in the same local units
                    // the star was just placed with.
                    cs.dist = Vector3.Distance(starInfo.position, plan.ChosenStar.position);
                    cs.StarName = starInfo.starName;
                }
            }
        }
        else
        {
            // These locals, not the public width and height fields, set the scatter bounds.
            float width = 1f;
            float height = 1f;
            for (int i = 0; i < number; i++)
            {
                // The bounds widen by 1 after each star, so star i lands within plus or minus
                // (i+1). The first star is within 1 and the tenth within 10, which makes the field
                // denser near the center.
                float randX = Random.Range(-width, width);
                float randY = Random.Range(-height, height);
                GameObject temp = Instantiate(star, Vector3.zero, star.transform.rotation);
                temp.transform.parent = this.transform;
                // A z of -0.01 places the scattered stars slightly in front of the parent plane.
                temp.transform.localPosition = new Vector3(randX, randY, -0.01f);
                width += 1f;
                height += 1f;
            }
        }
    }

    /// <summary>
    /// Returns true if any planet of the star has a file named starName_planetName.falData in
    /// SavedGames/tempSave. The relative path resolves against the process's current directory. A
    /// star with no planets returns false.
    /// </summary>
    public bool CheckDiscover(TestGen.StarInfo star)
    {
        foreach (GenPlanet.planet p in star.planets)
        {
            if (System.IO.File.Exists("SavedGames/tempSave/" + star.starName + "_" + p.name + ".falData"))
            {
                return true;
            }
        }
        return false;
    }
}
