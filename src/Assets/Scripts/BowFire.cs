/*
 * Runs a bow as a frame-driven state machine held in the action string. Another script sets it to
 * "load"; it then moves through "pull", "loaded" and "fire", and a random cooldown sends it back
 * to "load". Each shot clones the arrow sprite and flies the clone toward where "roboProp" stood
 * when loading began. If the player is farther than 6.5 units when a load starts, the bow stops
 * and hands control back to the parent BeeMove. Start hides the bow and arrow, which stay hidden
 * until the next load.
 */
using UnityEngine;
using Unity;


public class BowFire : MonoBehaviour
{
    public GameObject arrow;
    public GameObject arm;
    public GameObject bow;
    private GameObject shot;
    private Vector3 travel;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public Transform orgn;
    private Vector3 plyr;
    public string action = "none";
    public Transform pulledBack;
    public Sprite[] bowSprites;
    // Start is called before the first frame update
    void Start()
    {
        Invis();
    }
    public void Invis()
    {
        Color cl = new Color(0f, 0f, 0f, 0f);
        arrow.GetComponent<SpriteRenderer>().color = cl;
        bow.GetComponent<SpriteRenderer>().color = cl;
    }
    /// <summary>
    /// Starts a cooldown of 1.3 to 2.75 seconds before the next load, and aims 0.1 units above the
    /// player position saved by the last load. The tag shot = true is set on the clone, not on the
    /// template arrow.
    /// </summary>
    public void Fire()
    {
        tmk.Start(Random.Range(1.3f, 2.75f));
        travel = DifXY(plyr + new Vector3(0,0.1f,0));
        gameObject.GetComponent<AudioSource>().Play();
        shot = Instantiate(arrow, arrow.transform.position, arrow.transform.rotation);
        shot.transform.localScale = new Vector3(0.07f,0.07f,0.07f);
        shot.GetComponent<shotArrow>().shot = true;
    }

    /// <summary>
    /// Returns the unit direction from the arrow to the target. For example, an arrow at (0,0,0)
    /// and a target at (3,4,0) give a distance of 5 and the result (0.6,0.8,0).
    /// </summary>
    public Vector3 DifXY(Vector3 target)
    {
        float diss = Vector3.Distance(arrow.transform.position, target);
        float dx = (target.x - arrow.transform.position.x) / diss;
        float dy = (target.y - arrow.transform.position.y) / diss;
        float dz = (target.z - arrow.transform.position.z) / diss;
        return new Vector3(dx, dy, dz);
    }



    // Update is called once per frame
    void Update()
    {
        if (action == "load")
        {
            plyr = GameObject.Find("roboProp").transform.position;
            // Beyond 6.5 units the attack is dropped: action returns to "none" and the parent bee
            // is sent home instead of loading.
            if (Vector3.Distance(plyr, gameObject.transform.position) > 6.5f)
            {
                action = "none";
                gameObject.transform.parent.GetComponent<BeeMove>().AttackMode = false;
                gameObject.transform.parent.GetComponent<BeeMove>().GoHome();
            } else
            {
                arrow.transform.localPosition = orgn.localPosition;
                bow.GetComponent<SpriteRenderer>().sprite = bowSprites[0];
                Color cl = new Color(1f, 1f, 1f, 1f);
                arrow.GetComponent<SpriteRenderer>().color = cl;
                bow.GetComponent<SpriteRenderer>().color = cl;
                action = "pull";
            }
            
            
        }
        
        // The state checks are separate ifs, so one frame can fall through several states, such as
        // load into pull, or loaded into fire.
        if (action == "pull")
        {
            // Lerp with deltaTime*4.5 closes a fixed fraction of the remaining gap each frame, so
            // the arrow slows as it nears pulledBack. The bow sprite then steps through frames 0
            // to 3 as the gap shrinks.
            arrow.transform.localPosition = Vector3.Lerp(arrow.transform.localPosition, pulledBack.localPosition, Time.deltaTime*4.5f);
            float diss = Vector3.Distance(arrow.transform.localPosition, pulledBack.localPosition);
            if (diss > 0.75f)
            {
                bow.GetComponent<SpriteRenderer>().sprite = bowSprites[0];
            }
            else if (diss > 0.7f)
            {
                bow.GetComponent<SpriteRenderer>().sprite = bowSprites[1];
            }
            else if (diss > 0.2f)
            {
                bow.GetComponent<SpriteRenderer>().sprite = bowSprites[2];
            }
            else
            {
                bow.GetComponent<SpriteRenderer>().sprite = bowSprites[3];
                action = "loaded";
            }
        }
        // action is set to "fire" before Fire runs, and Invis hides the held arrow and bow while
        // the clone flies.
        if (action == "loaded")
        {
            action = "fire";
            Fire();
            Invis();
        }

        if (action == "fire")
        {
            if(shot != null)
            {
                // travel has length 1, so the clone moves at 4.5 units per second. Only the newest
                // clone is moved here.
                shot.transform.position += travel * Time.deltaTime*4.5f;
            }
           
            if (tmk.CheckStatus())
            {
                action = "load";
            }
        }
    }
}
