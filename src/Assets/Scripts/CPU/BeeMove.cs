/*
 * Drives a hive bee. It wanders in short random hops around its spawn point, flies to nearby
 * unpollinated crops its hive accepts, and stops at each to add a pollination bonus and gather
 * honey. It flies home to deliver honey once it has enough, strays too far, or the day is too
 * late. Start builds the crop list and the first heading; each Update then runs one exclusive mode
 * (attack, homebound, pollinating) or else the timer-driven wander and collect cycle. Movement
 * always follows the current MoveDetails from CpuMovement.MouseAngle, so every new target must go
 * through CalcTarget.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeeMove : MonoBehaviour {
    private CpuMovement cpum = new CpuMovement();
    private CpuMovement.MoveDetails md = new CpuMovement.MoveDetails();
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private timeOfDay tmd;
    public beeHive bhv;
    public Transform Rotate;
    public Vector2 hiveSave;

    /// <summary>
    /// Spawn position, used both as the GoHome destination and as the centre of the 1.5-unit
    /// delivery radius.
    /// </summary>
    public Vector3 orign;
    private Vector3 target;
    /// <summary>
    /// honey adds up per flower stop, gohome marks the return flight, and wait marks a flower stop
    /// during which the bee holds still with its collider on.
    /// </summary>
    public float honey = 0; private bool gohome; private bool wait;//honey
    public float Speed = 1;
    public bool AttackMode;
    /// <summary>
    /// Time-of-day threshold: SetNewTarget keeps foraging only while tmd.Time is above this.
    /// </summary>
    private float time = 3.01f;
    public bool goPol;
    BowFire bf;
    CropGrow cropGrow;
    public List<CropGrow> ListCrop;
    /// <summary>
    /// Names of nearby crops the hive does not accept; the first one is reported on delivery.
    /// Entries are never removed here, so repeated rebuilds keep adding to it.
    /// </summary>
    public List<string> potentList = new List<string>();
    public float dist;
    /// <summary>
    /// Previous frame's distance to the crop; 1000 means no reading yet, so the first comparison
    /// never counts as an overshoot.
    /// </summary>
    public float distOld = 1000;
    public bool moveRight;
    // Start is called before the first frame update
    void Start() {
        

        // The collider stays off while flying and is only switched on during a flower stop.
        this.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        ListPolinate();

        tmd = FindObjectOfType<timeOfDay>();
        orign = this.gameObject.transform.position;
        target = orign + new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f), 0f);
        md = cpum.MouseAngle(target, orign);
        bf = this.gameObject.GetComponentInChildren<BowFire>();
        tmk.Start(5.5f);
        // Rotate's rotation is copied only when the facing side changes, with moveRight tracking
        // the current side; CalcTarget repeats this rule.
        if (target.x > this.transform.position.x)
        {
            if (!moveRight)
            {
                this.transform.rotation = Rotate.rotation;
            }
            moveRight = true;
        }
        else
        {
            if (moveRight)
            {
                this.transform.rotation = Rotate.rotation;
            }
            moveRight = false;
        }
    }
    // Update is called once per frame
    void Update() {
        if (bhv != null)
        {
            if (AttackMode)
            {
                // While attacking, cycles the child BowFire: "none" requests a load, and "loaded"
                // is reset to "none".
                if(bf.action =="none")
                {
                    bf.action = "load";
                } else if(bf.action == "loaded")
                {
                    bf.action = "none";
                }
            } else  {
                if (gohome) {
                    // Within 1.5 units of the spawn point, hands over its honey and the first
                    // foreign crop name (or "empty") and removes itself.
                    if (Vector3.Distance(orign, this.transform.position) < 1.5f) {
                        if(bhv != null)
                        { if (potentList.Count == 0) {
                                bhv.ReturnBee(honey, "empty");
                            } else {
                                bhv.ReturnBee(honey, potentList[0]);
                            }   
                        }
                        Destroy(this.gameObject);
                    }
                    this.transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
                    return;
                }

                if (goPol) {
                    dist = Vector3.Distance(target, this.transform.position);
                    // The heading is fixed, so the first frame the distance grows means the crop
                    // was passed. For example, 0.3 then 0.2 keeps flying, while 0.2 then 0.25
                    // starts the stop.
                    if (dist > distOld) {
                        cropGrow.PolinationBonus += 0.01f;
                        tmk.Stop();
                        tmk.Start(5.5f);
                        goPol = false;
                        cropGrow = null;
                        wait = true;
                        this.gameObject.GetComponent<CircleCollider2D>().enabled = true;
                        distOld = 1000;
                        return;
                    } else {
                        this.transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
                    }
                    distOld = dist;
                    return;
                }

                // Each 5.5 s tick picks a new heading and, after a flower stop, pays out 0.1 to
                // 0.75 honey. One payout is at most 0.75, so going home on honey takes at least
                // two stops, e.g. 0.5 + 0.6 = 1.1 > 0.9.
                if (tmk.CheckStatus()) {

                    SetNewTarget();
                    if (wait) {
                        wait = false;
                        honey += Random.Range(0.1f,0.75f);
                        this.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        if (honey > 0.9f) {
                            GoHome();
                        }
                    }
                    tmk.Start(5.5f);
                } else {
                    if (!wait) {
                        this.transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// With spec false the vector is an offset from the current position; with spec true it is an
    /// absolute world point.
    /// </summary>
    public void CalcTarget(Vector3 RandTarget,bool spec = false) {
        if (!spec) {
            target = this.transform.position + RandTarget;
        } else {
            target = RandTarget;
        }
        md = cpum.MouseAngle(target, this.transform.position);
        if(target.x > this.transform.position.x)
        {
            if (!moveRight)
            {
                this.transform.rotation = Rotate.rotation;
            }
            moveRight = true;
        } else
        {
            if (moveRight)
            {
                this.transform.rotation = Rotate.rotation;
            }
            moveRight = false;
        }
    }

    public void GoHome() {
        CalcTarget(orign, true);
        gohome = true;
    }
    public void SetNewTarget() {
        // Straying more than 20 units from the hive forces the return trip regardless of honey.
        if (Vector3.Distance(bhv.transform.position, this.gameObject.transform.position) > 20f) {
            GoHome();
            return;
        }
        Vector3 target = new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f), 0f);
        // Forages only while tmd.Time exceeds 3.01; at or below that the bee heads home.
        if (tmd.Time > time) {
            if (!GoingToPolinate()) {
                CalcTarget(target);
            } else {
                goPol = true;
            }
        } else {
            GoHome();
        }
    }

    /// <summary>
    /// Picks one random crop. An already pollinated pick returns false, so the bee wanders this
    /// tick. An empty list is rebuilt and also returns false, so the new list is first used on the
    /// next tick.
    /// </summary>
    public bool GoingToPolinate() {
        var satisfied = false;
        if (ListCrop.Count > 0) {
            var random = Random.Range(0, ListCrop.Count);
            if (!ListCrop[random].polinated) {
                CalcTarget(ListCrop[random].transform.position, true);
                cropGrow = ListCrop[random];
                satisfied = true;
            }
        } else {
            ListPolinate();
        }
        return satisfied;
    }
    public bool ListPolinate() {
        var satisfied = false;
        if (bhv != null)
        {
            ListCrop = new List<CropGrow>();
            foreach (CropGrow c in FindObjectsOfType<CropGrow>())
            {
                // Unpollinated crops the hive accepts become targets; unpollinated non-"empty"
                // crops it does not accept are only recorded by name.
                if (!c.polinated)
                {
                    if (bhv.acceptedCrop.Contains(c.CropName))
                    {
                        if (Vector3.Distance(c.transform.position, this.gameObject.transform.position) < 10f)
                        {
                            ListCrop.Add(c);
                        }
                    }
                    else if (c.CropName != "empty")
                    {
                        if (Vector3.Distance(c.transform.position, this.gameObject.transform.position) < 10f)
                        {
                            potentList.Add(c.CropName);
                        }
                    }

                }
                // Flowering plants in range are added whether pollinated or not; one that also
                // passed the test above gets two entries.
                if (c.floweringPlant && Vector3.Distance(c.transform.position, this.gameObject.transform.position) < 10f)
                {
                    ListCrop.Add(c);
                }
            }
        }
        
        return satisfied;
    }
}
