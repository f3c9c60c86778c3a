/*
 * A persistent holder that carries generated stars and planets and the current choice across scene
 * loads. TestGen fills stars and the chosen fields, GenPlanet appends every generated planet to
 * planets, and the two getters index those lists with selPlanet and slctdStar.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlanetSelect : MonoBehaviour
{
    public List<GenPlanet.planet> planets = new List<GenPlanet.planet>();
    public List<TestGen.StarInfo> stars = new List<TestGen.StarInfo>();

    public GenPlanet.planet ChosenPlanet;
    public TestGen.StarInfo ChosenStar;

    public string planetType = "none";
    public string planetInfo = "";
    public int underworld = -100;
    public int selPlanet;
    public int slctdStar;
    public bool overrideUnderworld= false;
    private void Awake()
    {
        ChosenPlanet = new GenPlanet.planet();
        ChosenStar = new TestGen.StarInfo();
        DontDestroyOnLoad(gameObject);
    }

    public GenPlanet.planet GetPlanetName()
    {
        Debug.Log(planets.Count);
        // Throws if selPlanet is outside the range of the planets list; the same holds for
        // slctdStar below.
        return planets[selPlanet];
    }

    public TestGen.StarInfo GetStarName()
    {
        Debug.Log(stars.Count);
        return stars[slctdStar];
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
