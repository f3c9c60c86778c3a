/*
 * Clicking this object travels to the star named StarName. Travel is refused if that star is
 * already the chosen one, or if the shared fuel is below fuelCost. Otherwise the matching star is
 * chosen and saved, the fuel is deducted, the cost becomes the next level's difficulty and the
 * "spacePirates" scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowInfoStar : MonoBehaviour
{
    public string StarName = "";
    public CustomText nameCT;
    public CustomText fuelCT;
    public float fuelCost = 0.0f;

    // settings
    void Start()
    {
        FindObjectOfType<LoadSpecific>().difficulty = 0;
    }

    // go to star portal
    public void GotoStar()
    {
        PlanetSelect planetChanger = FindObjectOfType<PlanetSelect>();
        SaveLoad saver = new SaveLoad();
        LoadSpecific load = FindObjectOfType<LoadSpecific>();

        // already there? fail
        if (planetChanger.ChosenStar.starName == StarName)
        {
            FindObjectOfType<notifyMessage>().CreateMessage("Already There!", 0.0f);
            return;
        }


        // check for fuel
        if (load.fuel >= fuelCost){

            // find star w/ name
            for (int i = 0; i < planetChanger.stars.Count; i++){
                // Only the first star with a matching name is used. With no match, fuel is still
                // spent and the scene still loads.
                if (planetChanger.stars[i].starName == StarName){
                    planetChanger.ChosenStar = planetChanger.stars[i];

                    saver.UpdatePlayerLocation();

                    saver.saveStars(planetChanger.stars, -1, StarName);
                    break;
                }
            }

            // save our fuel qt
            load.fuel -= fuelCost;

            // level diff adjustment
            load.difficulty = fuelCost;

            // manual load in
            SceneManager.LoadScene("spacePirates");
        }
        else{
            // Reports the shortfall, e.g. fuelCost 5 and fuel 3 give "Need 2 fuel! ".
            FindObjectOfType<notifyMessage>().CreateMessage("Need " + (fuelCost - load.fuel).ToString() + " fuel! ", 0.0f);
        }

    }

    // click to travel
    void OnMouseUp()
    {
        GotoStar();
    }
}
