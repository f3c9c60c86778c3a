/*
 * Spawns a Creature prefab under the "Folliage" object on a repeating timer, during a time-of-day
 * window read from timeOfDay. The budget in number is spent one creature per tick inside the
 * window and refilled one per tick outside it. In night mode creatures appear at the spawner.
 * Otherwise the spawner jumps to a random point around its start, raycasts forward, and spawns at
 * the hit shifted by zMove if the tag filter matches and CapReached allows it.
 */
using UnityEngine;

public class spawnChaos : MonoBehaviour
{
    public GameObject Creature;
    public int number = 0;
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public int numberCap = -1;
    public int divide = 1;
    public int Width = 80;
    public string SpawnTag = "none";
    public float timeTrigger = 4.5f;
    public float timeInterval = 22.5f;
    private int countTest;
    public float zMove = -0.75f;
    public bool night = true;
    public bool stopped = false;
    private GameObject foll;
    private timeOfDay tmd;
    private Vector3 orgn = new Vector3();

    // Use this for initialization
    void Start()
    {
        // Starting countTest above any cap makes this first CapReached call recount the creatures
        // already in the scene.
        countTest = 100000;
        CapReached();
        tmd = FindObjectOfType<timeOfDay>();
        foll = GameObject.Find("Folliage");
        orgn = gameObject.transform.position;
        tmk.Start(1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus() && !stopped)
        {
            // A negative number also passes and only grows more negative, so it never reaches zero
            // and spawning does not run out.
            if (number > 0 || number < 0)
            {
                if (night)
                {
                    // Night mode checks neither the cap nor a raycast: every tick before
                    // timeTrigger spawns one creature at the spawner's own position.
                    if (tmd.Time < timeTrigger)
                    {
                        number -= 1;
                        Instantiate(Creature, transform.position, Creature.transform.rotation).transform.parent = foll.transform;
                        countTest++;
                    }
                }
                else
                {
                    if (tmd.Time > timeTrigger)
                    {
                        // Integer Random.Range excludes the top, so with Width 80 the offset is
                        // -80 to 79 on each axis, and z is fixed at -40 for the raycast.
                        transform.position = new Vector3(orgn.x + Random.Range(-Width, Width), orgn.y + Random.Range(-Width, Width), -40);
                        // With timeTrigger at zero or below, the budget is not spent. It is spent
                        // before the raycast, so a miss or a reached cap still uses one unit.
                        if (timeTrigger > 0)
                        {
                            number -= 1;
                        }
                        RaycastHit hit;
                        if (Physics.Raycast(transform.position, transform.forward, out hit, 150))
                        {
                            
                            if (!CapReached())
                            {
                                if (SpawnTag == "none")
                                {
                                    Instantiate(Creature, hit.point + new Vector3(0, 0, zMove), Creature.transform.rotation).transform.parent = foll.transform;
                                    countTest++;
                                }
                                else if(SpawnTag == "surface")
                                {
                                    // "surface" accepts hits tagged ocean or floor; any other
                                    // SpawnTag must equal the hit's tag exactly.
                                    if (hit.transform.tag == "ocean" || hit.transform.tag == "floor")
                                    {
                                        Instantiate(Creature, hit.point + new Vector3(0, 0, zMove), Creature.transform.rotation).transform.parent = foll.transform;
                                        countTest++;
                                    }
                                }
                                else if (hit.transform.tag == SpawnTag)
                                {
                                    if (Creature.name.Contains("bat"))
                                    {
                                        // Bats appear 20 units toward -z from the hit and are
                                        // handed the zMove-offset point through SetupSpawn.
                                        GameObject bt = Instantiate(Creature, hit.point + new Vector3(0, 0, -20), Creature.transform.rotation);
                                        bt.transform.parent = foll.transform;
                                        bt.GetComponent<BatMove>().SetupSpawn(hit.point + new Vector3(0, 0, zMove));
                                        countTest++;
                                    }
                                    else if (Creature.name == "harvester")
                                    {
                                        if (FindObjectOfType<tradeShipDock>() != null)
                                        {
                                            Instantiate(Creature, hit.point + new Vector3(0, 0, zMove), Creature.transform.rotation).transform.parent = foll.transform;
                                            countTest++;
                                        }
                                    } else
                                    {
                                        Instantiate(Creature, hit.point + new Vector3(0, 0, zMove), Creature.transform.rotation).transform.parent = foll.transform;
                                        countTest++;
                                    }
                                }

                            }

                        }
                    }
                }
            }
            else
            {
                // With number at zero, one unit is added back per tick outside the window, so with
                // timeInterval 22.5 the budget regrows by one about every 22.5 seconds.
                if (night)
                {
                    if (tmd.Time > timeTrigger)
                    {
                        number += 1;
                    }
                }
                else
                {
                    if (tmd.Time < timeTrigger)
                    {
                        number += 1;
                    }
                }
            }
            tmk.Start(timeInterval);
        }
    }

    /// <summary>
    /// Returns true when the scene already holds numberCap creatures of the prefab's kind. The kind
    /// is found by checking SharkMovement, BatMove, PirateEye and OrderCreature in that order, and
    /// a prefab with none of them, or a cap of -1, is never capped. countTest is a cheap running
    /// count; only when it reaches numberCap / divide (integer division) are the real objects
    /// counted and countTest replaced by that count.
    /// </summary>
    public bool CapReached()
    {
        if (numberCap == -1)
        {
            return false;
        }
        if (Creature.GetComponent<SharkMovement>() != null)
        {
            // Example: with cap 10 and divide 2, recounting starts once countTest reaches 5. If 7
            // exist, countTest becomes 7 and this returns false, so each later spawn recounts
            // until 10 exist.
            if (countTest >= (numberCap / divide))
            {
                countTest = FindObjectsOfType<SharkMovement>().Length;
                if (countTest >= numberCap)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        if (Creature.GetComponent<BatMove>() != null)
        {
            if (countTest >= (numberCap / divide))
            {
                countTest = FindObjectsOfType<BatMove>().Length;
                if (countTest >= numberCap)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        if (Creature.GetComponent<PirateEye>() != null)
        {
            if (countTest >= (numberCap / divide))
            {
                countTest = FindObjectsOfType<PirateEye>().Length;
                if (countTest >= numberCap)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        if (Creature.GetComponent<OrderCreature>() != null)
        {
            if (countTest >= (numberCap / divide))
            {
                countTest = FindObjectsOfType<OrderCreature>().Length;
                if (countTest >= numberCap)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        return false;
    }
}
