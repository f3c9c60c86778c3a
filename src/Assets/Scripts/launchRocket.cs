/*
 * Launches the rocket when clicked and carries the player to the planet scene. Launch checks the
 * fuel against the chosen planet. If there is enough, it rearranges the scene for lift-off and
 * starts a timer. Update calls SwapPrep after 0.1 seconds. Fourteen seconds later, it hands the
 * remaining fuel and the save file name to a fresh LoadSpecific and swaps to the Planet scene.
 */
using UnityEngine;

public class launchRocket : MonoBehaviour
{
    GameObject robo;
    public GameObject ldObj;
    public GameObject activeLnch;
    public GameObject StarsCloud;
    private MoveBlockScene moveBlockScene;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    SaveLoad save;
    /// <summary>
    /// False for the first timer step and true for the second.
    /// </summary>
    bool hit = false;
    float fuel;

    // Start is called before the first frame update
    void Start()
    {
        save = FindObjectOfType<SaveLoad>();
    }

    public void Launch()
    {
        addFuel fm = FindObjectOfType<addFuel>();
        PlanetSelect p = FindObjectOfType<PlanetSelect>();
        float modif = 1;
        if (p.ChosenPlanet.atmosphere.Contains("Thick"))
        {
            modif = 10;
        }
        else if (p.ChosenPlanet.atmosphere.Contains("Thin"))
        {
            modif = 3.5f;
        }
        // Fuel needed is mass times a modifier: 10 for thick atmospheres, 3.5 for thin, otherwise
        // 1. With 100 fuel and mass 8, a thin planet leaves 72 and launches, and a thick one
        // leaves 20. Mass 12 on a thick planet gives -20 and shows the message.
        fuel = (float)(fm.fuel - modif * System.Convert.ToDouble(p.ChosenPlanet.mass));
        if (fuel > 0)
        {
            save.SavePlayerInfo("empty", -1);
            fm.rocket.transform.parent.parent = GameObject.Find("SceneContainer").transform;
            GameObject act = Instantiate(activeLnch, fm.rocket.transform.position + new Vector3(0, -1.85f, 0), activeLnch.transform.rotation);
            act.transform.parent = fm.rocket.transform;
            act.transform.localPosition = new Vector3(0f, 0f, 0f);
            // The launch panel's parent is moved far off-screen rather than destroyed.
            this.gameObject.transform.parent.transform.position = new Vector3(1000, 2000, 0);
            robo = GameObject.Find("roboProp");

            SpriteRenderer[] renderer = robo.GetComponentsInChildren<SpriteRenderer>();

            Consume c = FindObjectOfType<Consume>();

            if(c != null)
            {
                c.Pause = true;
            }

            GameObject gc = Instantiate(StarsCloud, act.transform.position + new Vector3(0,75, 3), StarsCloud.transform.rotation);

            foreach (SpriteRenderer sp in renderer)
            {
                sp.color = new Color(0, 0, 0, 0);
            }
            moveBlockScene = FindObjectOfType<MoveBlockScene>();
            moveBlockScene.launch = true;

            Destroy(this.gameObject.transform.parent.Find("x").gameObject);

            tmk.Start(0.1f);
        }
        else
        {
            FindObjectOfType<notifyMessage>().CreateMessage("Add More Fuel! ");
        }

        // hit is reset on every call, failed ones included, so the next timer step starts with
        // SwapPrep.
        hit = false;

    }

    private void OnMouseUp()
    {
        Launch();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            if (!hit)
            {
                hit = true;
                save.SwapPrep();

                tmk.Start(14);
            }
            else
            {
                Destroy(GameObject.Find("planet"));
                // The file name is read before DestroyDont and before the new LoadSpecific exists,
                // so the lookup finds the current instance.
                string fname = FindObjectOfType<LoadSpecific>().FileName;
                new died().DestroyDont();
                LoadSpecific ls = Instantiate(this.ldObj, Vector3.zero, this.ldObj.transform.rotation).GetComponent<LoadSpecific>();
                ls.fuel = fuel;
                ls.FileName = fname;
                ls.loadStars = true;
                save.SwapScenes("Planet", false, -999);


                tmk.Stop();
            }

        }
    }
}
