/*
 * Starts the dragon fight once both clocks show index 0, after a 5.2-second delay. It spawns the
 * dragon above its landing point, a small spawner and a health pickup. When the dragon object is
 * gone, it disables SpawnMany once.
 */
using UnityEngine;

public class DragonSceneTrigger : MonoBehaviour
{
    public swinggClock clock1;
    public swinggClock clock2;
    public GameObject Dragon;
    public GameObject SmallSpawner;
    public GameObject Health;
    public Transform landDragon;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    GameObject drg;
    bool end;
    bool started;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The TimePassed check stops the delay from being restarted on every frame that both
        // clocks sit at 0.
        if (clock1.i == 0 && clock2.i == 0 && !started && tmk.TimePassed() < 0)
        {
            tmk.Start(5.2f);
        }
        if (tmk.CheckStatus())
        {
            StartScene();
            tmk.Stop();
        }

        // A destroyed Unity object compares equal to null, so this fires once the dragon is
        // destroyed. The end flag limits it to a single run.
        if (started && drg == null && !end)
        {
            FindObjectOfType<SpawnMany>().Enabled = false;
            end = true;
        }
    }



    public void StartScene()
    {
        drg = Instantiate(Dragon, landDragon.position+new Vector3(0,10.0f,-5f), Dragon.transform.rotation);
        DragonMove m = drg.GetComponent<DragonMove>();
        m.Target = landDragon.position;
        m.Leash = landDragon.position;
        Instantiate(SmallSpawner, new Vector3(0, 0, 0), SmallSpawner.transform.rotation);
        Instantiate(Health, GameObject.Find("Camera").transform.position + new Vector3(0, -4, 12f), Health.transform.rotation);
        started = true;
    }
}
