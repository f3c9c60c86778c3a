/*
 * Generates one random planet at a time. GenAll resets the CustomText, then calls GenName,
 * GenType, GenMass, GenAtmo, GenDay and GenRes in that order, and each writes its result into a
 * shared public field. The order matters because GenMass and GenAtmo branch on the type just
 * chosen, and GenRes reads the atmosphere string. GenAll joins the fields into a '|'-separated
 * summary, packs them into a planet record and appends that record to the PlanetSelect list in the
 * scene.
 */
using UnityEngine;

public class GenPlanet : MonoBehaviour
{
    public class planet
    {
        public string name { get; set; }
        public string all { get; set; }
        public string type { get; set; }
        public string mass { get; set; }
        public string atmosphere { get; set; }
        public string day { get; set; }
        public string resources { get; set; }
        /// <summary>
        /// Starts at zero; TestGen sets it to 4 or 3 on one chosen planet of a star.
        /// </summary>
        public int temple = 0;
    }
    public string atmosphere;
    public string mass;
    public string type;
    public string resources;
    public string planetName;
    public string day;

    public GameObject Planet;
    public Sprite[] sprites;

    public CustomText ct;

    /// <summary>
    /// Counts GenType calls made with ww true; only the first such call on this instance uses the
    /// two-type list.
    /// </summary>
    public int first = 0;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// ww is passed straight to GenType. A PlanetSelect must exist in the scene, because every
    /// result is also appended to its planets list.
    /// </summary>
    public planet GenAll(bool ww = false)
    {
        ct.Reset();
        string tp = "";
        string t = "Name: ";
        GenName();
        string nm = planetName;
        t = t + planetName;
        t += "|Type: ";
       GenType(ww);
        tp = type;
        t += type;
        t += "|Mass: ";
        GenMass();
        t += mass + " earths";
        t += "||Atmosphere: ";
        GenAtmo();
        t += atmosphere;
        t += "||Day Length: ";
        GenDay();
        t = t + "||" +day+ " Seconds";
        GenRes();

        planet plnt = new planet {name = nm, all = t, type = tp, mass = mass,
            atmosphere = atmosphere, day = day, resources = resources,temple=0};

        FindObjectOfType<PlanetSelect>().planets.Add(plnt);
        return plnt;
    }

    public void GenType(bool ww = false)
    {
        if (ww)
        {
            // The post-increment tests the old value, so only the very first ww call lands here;
            // later ww calls fall through to the four-type list.
            if (first++ == 0)
            {
                string[] types = { "Water World", "Earth Like" };
                int roll = Random.Range(1, 999);
                type = types[roll % types.Length];
                return;
            }
        }
        if (ww)
        {
            // Rocky is left out for ww planets after the first one.
            string[] types = { "Water World", "Gas Giant", "Earth Like", "Savanna" };
            int roll = Random.Range(1, 999);
            type = types[roll % types.Length];
            return;
        }
        {
            string[] types = { "Water World", "Gas Giant", "Earth Like", "Rocky", "Savanna" };
            // The integer Range excludes 999, so roll is 1..998 and roll % 5 picks the index; for
            // example 7 % 5 = 2 gives 'Earth Like'.
            int roll = Random.Range(1, 999);
            type = types[roll % types.Length];
        }
    }

    public void GenDay()
    {
        float daylen = Random.Range(20f, 70f);

        // The cast binds before the multiply, so 45.7 truncates to 45 and gives 900; results are
        // multiples of 20 from 400 to 1400.
        day = ((int)daylen*20).ToString();
    }
    public void GenMass()
    {
        // Both masses are rolled on every call, but only the one matching the type is kept; F2
        // formats it with two decimals.
        float smallMass = Random.Range(0.1f, 3.01f);
        float giantMass = Random.Range(3.2f, 29f);
        if (type == "Gas Giant")
        {
            mass = giantMass.ToString("F2");
            return;
        }
        mass = smallMass.ToString("F2");
    }
    public void GenAtmo()
    {
        string[] thicknesses = { "Thick", "Thin", "None" };
        string[] gases = { "Oxygen", "Carbon", "Carbon DiOxide", "Nitrogen" };
        int x = Random.Range(1, 999);
        // One roll indexes both arrays, so thickness and gas are tied together: x = 10 gives
        // 'Thin' (10 % 3 = 1) and 'Carbon DiOxide' (10 % 4 = 2).
        string thickness = thicknesses[x % thicknesses.Length];
        string gas = gases[x % gases.Length];
        if(type == "Gas Giant")
        {
            thickness = "Thick";
            
        }
        // Rocky worlds never keep Thick and non-Rocky worlds never keep None, so 'None' survives
        // only on Rocky planets.
        if (thickness == "Thick" && type == "Rocky")
        {
            thickness = "Thin";
            // The leading '|' is part of the stored string, and GenRes matches on it.
            atmosphere = "|" + thickness + " " + gas;
            return;
        }
        if(thickness == "None" && type != "Rocky")
        {
            thickness = "Thin";
            atmosphere = "|" + thickness + " " + gas;
            return;
        }
        atmosphere = "|" + thickness +" "+ gas;
        
    }

    public void GenRes()
    {
        // Depends on the '|None' prefix from GenAtmo; only atmosphere-less (Rocky) planets lose
        // the Organic resource.
        if(atmosphere.StartsWith("|None"))
        {
            resources = "||Mineral|Metals";
            return;
        }
        resources = "||Mineral|Metals|Organic";
    }

    public void GenName()
    {
        string[] catalogues = { "Kepler", "Pyscyum", "Glyese", "Herculys", "WASP", "Pegasy", "Cancry", "Cygny", "LYRA", 
            "LYBRA", "LYNX", "PYXYS" };
        int x = Random.Range(1, 999);
        string[] letters = { "a","b", "c", "v", "w", "p", "x", "s" };
        // When x is divisible by 3, a letter is appended; x = 6 gives catalogue 6 ('Cancry') and
        // letter 6 ('x'), so the name is 'Cancry 6x'.
        if(x%3 == 0)
        {
            planetName = catalogues[x % catalogues.Length] + " " + x.ToString() + letters[x % letters.Length];
            return;
        }
        planetName = catalogues[x % catalogues.Length] +" "+ x.ToString();
    }
}
