/*
 * Plays a short scripted move before switching scenes. Once start is set, each time the TimeKeeper
 * reports it is due, the "pirate" and "RunRobo" objects step right by speed and the timer restarts
 * for 0.01 seconds. After 101 steps the "ship" scene is loaded.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Ship : MonoBehaviour
{
    public float speed = .9f;

    private CustomText.TimeKeeper ttm = new CustomText.TimeKeeper();

    public bool start;

    private GameObject pirate;
    private GameObject runRobo;

    private int count;

    private void Awake() {

        
        
    }

    // Start is called before the first frame update
    void Start()
    {
        // Both named objects must exist at Start, since Update uses them without null checks.
        ttm.Start(.01f);
        pirate = GameObject.Find("pirate");

        runRobo = GameObject.Find("RunRobo");
    }

    // Update is called once per frame
    void Update()
    {

        if(start) {
            if(ttm.CheckStatus()) {

                pirate.transform.position = pirate.transform.position + new Vector3(speed,0,0);
                runRobo.transform.position = runRobo.transform.position + new Vector3(speed,0,0);
                ttm.Start(.01f);
                count++;
            }

            // count passes 100 on the 101st step, e.g. 101 steps at speed 0.9 move each object
            // 90.9 units right.
            if(count > 100) {
                start = false;

                SceneManager.LoadScene("ship");
            }


        }
        
    }
}
