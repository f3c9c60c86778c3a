/*
 * Sets up the star map scene. Start calls LoadSpecific.Del, makes sure a PlanetSelect exists, and
 * then either loads saved stars and finds the previously selected one, or creates fresh stars with
 * planets and writes them to stars.falData. Each click calls Select, which shows the next planet
 * of the selected star, maps its type to a tag and sprite, and copies the choice into
 * PlanetSelect, wrapping to the first planet. The private ind, total and indStar fields carry that
 * position between clicks.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class TestGen : MonoBehaviour
{
    public class StarInfo
    {
        public string starName { get; set; }
        public Vector3 position { get; set; }
        public List<GenPlanet.planet> planets = new List<GenPlanet.planet>();

    }
    public GenPlanet gp;
    public CustomText ct;
    public GameObject Planet;
    public Sprite[] sprites;
    public List<string> planets;
    public List<string> imag;
    StarInfo selectedStar;
    List<StarInfo> allstars;
    public int number = 0;
    int crt_num = 0;
    public int width = 0;
    public int height = 0;

    private PlanetSelect pls;

    LoadSpecific ldsp;

    public GameObject pnt;
    // Start is called before the first frame update
    void Start()
    {
        LoadSpecific ldsp = FindObjectOfType<LoadSpecific>();
        ldsp.Del();
        pls = FindObjectOfType<PlanetSelect>();
        if (ldsp.pirate)
        {
            File.WriteAllText(ldsp.folderTemp + "pirate.txt", "you are a pirate!");
        }
        // If no PlanetSelect is present, the pnt prefab is spawned to provide one, so that prefab
        // must carry a PlanetSelect.
        if (pls == null)
        {
            Instantiate(pnt, Vector3.zero, pnt.transform.rotation);
            pls = FindObjectOfType<PlanetSelect>();
        }
        SaveLoad sl = new SaveLoad();
        ldsp = FindObjectOfType<LoadSpecific>();
        if (ldsp.loadStars)
        {
            allstars = sl.LoadStars();
            // Matches by name against the saved selected star; if nothing matches, indStar stays
            // 0.
            for (int i = 0; i < allstars.Count; i++)
            {
                if (allstars[i].starName == sl.GetSelectedStar().starName)
                {
                    indStar = i;
                }
            }
            GameObject.Find("StarsButton").transform.position += new Vector3(10, 0, 0);
        }
        else
        {
            // A fresh map is saved at once with 0 and 'empty' as the extra arguments, and the save
            // folder is created first if missing.
            allstars = CreateStars();
            string saveString = sl.saveStars(allstars, 0, "empty");
            if (!Directory.Exists(sl.PathFile("")))
            {
                Directory.CreateDirectory(sl.PathFile(""));
            }
            File.WriteAllText(sl.PathFile("stars.falData"), saveString);
        }

       
        
        pls.stars = allstars;
        // For a new map indStar is 0, which selects the first star, named 'Soul 7'.
        selectedStar = allstars[indStar];

        // Reset here because GenPlanets overwrites total for every star it generates.
        total = allstars[indStar].planets.Count;

        Select();
        ct.Reset();
    }

    public string infoAll(GenPlanet.planet plnt)
    {
        return "Star: " + selectedStar.starName + "|Name: " + plnt.name + "|Type: " + plnt.type + "|Mass: " +
             plnt.mass + " earths" + "||Atmosphere: " + plnt.atmosphere + "||Day Length: " + "||" + plnt.day + " Seconds";

    }

    public List<GenPlanet.planet> GenPlanets(bool ww = false)
    {
        List<GenPlanet.planet> pl = new List<GenPlanet.planet>();
        // The integer Range excludes 6, so each star gets 4 or 5 planets, and total is left
        // holding the last star's count.
        total = Random.Range(4, 6);
        for (int i =0; i < total; i++)
        {
            GenPlanet.planet plm = gp.GenAll(ww);
            pl.Add(plm);
        }
        string[] typ = { "Water World", "Gas Giant", "Earth Like", "Rocky", "Savanna" };
        int j = 0;
        // Uses pl[ind] to set the preview sprite; before any Select, ind is 0, so this is the
        // first planet, and an unlisted type leaves j at 0.
        for (int i = 0; i< typ.Length; i++)
        {
            if (pl[ind].type == typ[i])
            {
                j = i;
                break;
            }
        }
        Planet.GetComponent<SpriteRenderer>().sprite = sprites[j % typ.Length];
        return pl;
    }

    public string NameStar()
    {
        string[] namests = { "Alpha", "Beta", "Delta", "Gama", "Zeta", "Epsilon", "Theta", "Iota", "MU", "ZI", "Kappa", 
            "OMICRON", "LAMDA", "SIGMA", "PSI", "Corona", "Hydra", "ORION", "PEGASUS", "ENKI", "ENLIL", "TRIANGULUM", "TRIN",
        "Andromeda", "Ninhursag", "Cassiopeia" } ;
        // x is 1..999, so names can repeat across stars; CreateStars rerolls repeats.
        int x = Random.Range(1, 1000);
        return namests[x % namests.Length] + " " + x.ToString();
    }

    public List<StarInfo> CreateStars()
    {
        List<StarInfo> allst = new List<StarInfo>();
        List<string> allnames = new List<string>();
        float x = 1;
        float y = 1;
        // rn and srn are star indices in 1..number-1, so star 0 never gets a temple; if both land
        // on one star and one planet, the 3 set later wins over the 4.
        int rn = Random.Range(1, number);
        int srn = Random.Range(1, number);
        for (int i =0; i < number; i++)
        {
            // The range grows by 1 per star, so star i lies within ±(i+1) on both axes, and later
            // stars spread farther out.
            float a = Random.Range(-x, x);
            float b = Random.Range(-y, y);
            StarInfo s = new StarInfo();
            s.position = new Vector3(a, b, -0.01f);
            if(i == 0)
            {
                s.starName = "Soul 7";
            }
            else
            {
                s.starName = NameStar();
            }
            // Rerolls duplicate names; the 'Soul 7' exemption keeps star 0's fixed name as it is.
            while(allnames.Contains(s.starName) && s.starName != "Soul 7")
            {
                s.starName = NameStar();
            }
            allnames.Add(s.starName);
            if(s.starName == "Soul 7"){
                // Soul 7 is generated with ww true, so its first planet is a Water World or Earth
                // Like.
                s.planets = GenPlanets(true);
            }
            else{
                s.planets = GenPlanets();
            }

            if(i == rn)
            {
                s.planets[Random.Range(0, s.planets.Count)].temple = 4;
            }
            if (i == srn)
            {
                s.planets[Random.Range(0, s.planets.Count)].temple = 3;
            }
            allst.Add(s);
            x++;
            y++;
        }
        return allst;
    }
    // Update is called once per frame
    void Update()
    {
        
    }


    void OnMouseDown()
    {
        Select();
    }

    public void Select()
    {
        // If ind has moved past total, this click only resets ind and shows nothing.
        if (ind < total)
        {
            string starLine = "Star: " + selectedStar.starName + "|";
          // The stored 'all' text has no star line, so one is prefixed; planets without it get
          // infoAll's full text.
          string info = selectedStar.planets[ind].all;
            if (info == null)
            {
                info = infoAll(selectedStar.planets[ind]);
            }
            else
            {
                info = starLine + info;
            }

            ct.Text = info;
            string[] typ = { "Water World", "Gas Giant", "Earth Like", "Rocky", "Savanna" };
            int j = 0;

            for (int i = 0; i < typ.Length; i++)
            {
                if (selectedStar.planets[ind].type == typ[i])
                {
                    j = i;
                    break;
                }
            }

            // Type indexes map to tags: 0 'ww', 1 'gg', 2 'grass', 3 'desert', 4 'savanna'; a type
            // not in the list keeps j at 0 and is tagged 'ww'.
            if (j == 0)
            {
                pls.planetType = "ww";
            }
            else if (j == 1)
            {
                pls.planetType = "gg";
            }
            else if (j == 2)
            {
                pls.planetType = "grass";
            }
            else if (j == 3)
            {
                pls.planetType = "desert";
            }
            else if (j == 4)
            {
                pls.planetType = "savanna";
            }
            else
            {
                pls.planetType = "gg";
            }


            pls.planetInfo = ct.Text;

            pls.selPlanet = ind;
            pls.slctdStar = indStar;
            pls.ChosenStar = selectedStar;

            pls.ChosenPlanet = selectedStar.planets[ind];
            Planet.GetComponent<SpriteRenderer>().sprite = sprites[j % typ.Length];

            ct.Reset();
            // Advances after showing, so the next click shows the next planet; with 5 planets ind
            // runs 0..4 and then wraps to 0.
            ind++;
            if (ind == total)
            {
                ind = 0;
            }
        }
        else
        {
            ind = 0;
        }
    }
    /// <summary>
    /// ind is the next planet to show within the selected star, total is that star's planet count,
    /// and indStar is the star's index in allstars.
    /// </summary>
    private int total;
    private int ind;
    private int indStar;
}
