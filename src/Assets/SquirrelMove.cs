/*
 * Drives a wandering squirrel through the states Move, Get, Plant, Planting and Die. Movement runs
 * every frame along md, which MouseAngle recomputes toward the current target. A separate decision
 * timer, mtmk, picks nuts to fetch, triggers planting and sends the squirrel away at night. A nut
 * that is reached is turned into a magnetic item, and its plant name is remembered for Spread to
 * grow the matching tree.
 */
using UnityEngine;

public class SquirrelMove : MonoBehaviour
{
    public float Speed = 0.2f;
    public Sprite[] sprites;
    public Sprite[] idle;
    public GameObject[] Trees;
    public string[] TreeNames;
    public Vector3[] zTree;
    public string status = "Move";
    private string Plant = "";
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private CustomText.TimeKeeper mtmk = new CustomText.TimeKeeper();
    private CpuMovement cmove = new CpuMovement();
    private CpuMovement.MoveDetails md = new CpuMovement.MoveDetails();
    public GameObject magnetic;
    private SquirrelGather[] nuts;
    private SquirrelGather gather;
    private timeOfDay tmd;
    private SpriteRenderer spr;
    // Start is called before the first frame update
    void Start()
    {
        tmd = FindObjectOfType<timeOfDay>();
        spr = gameObject.GetComponent<SpriteRenderer>();
        target = transform.position + new Vector3(Random.Range(-15f, 15f), Random.Range(-5f, 5f), 0);
        Flip(target);
        md = cmove.MouseAngle(target, transform.position);
        tmk.Start(0.1f);
        mtmk.Start(Random.Range(0.1f, 0.3f)+0.1f);
    }
    int i;
    Vector3 target;
    // Update is called once per frame
    void Update()
    {
        // The walk sprites play every 0.2 seconds in every state except Planting, which uses idle.
        // Both share the index i, which wraps to 0.
        if (tmk.CheckStatus())
        {
            if (status != "Planting")
            {
                if (i >= sprites.Length)
                {
                    i = 0;
                }
                spr.sprite = sprites[i++];
                tmk.Start(0.2f);
            }
            else
            {
                if (i >= idle.Length)
                {
                    i = 0;
                }
                spr.sprite = idle[i++];
                tmk.Start(0.2f);

            }
        }

        if (status == "Move" || status == "Plant")
        {
            // Get moves at 1.2 times Speed and Die at 1.4 times. Planting does not move at all.
            transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
        }
        else if (status == "Get")
        {
            transform.position += md.moveVector * ((Speed * 1.2f) * md.moveFactor * Time.deltaTime);
            if (gather != null)
            {
                if (Vector3.Distance(transform.position, gather.gameObject.transform.position) < 1)
                {
                    Plant = gather.Plant;
                    // The fields are set on the magnetic prefab itself before it is cloned, so the
                    // clone starts with this squirrel as its target and carries the nut's plant
                    // name.
                    GameObject mag = magnetic;
                    mag.GetComponent<MagneticItemNature>().Target = gameObject;
                    mag.GetComponent<MagneticItemNature>().ItemName = Plant;
                    Instantiate(mag, gather.transform.position, mag.transform.rotation);
                    Destroy(gather.gameObject);
                    gather = null;
                    // Random.Range(0,100) returns 0 to 99, so only 81 to 99 pass: about 19 in 100
                    // nuts lead to planting.
                    if (Random.Range(0, 100) > 80)
                    {
                        status = "Plant";
                    }
                    else
                    {
                        status = "Move";
                    }
                    target = transform.position + new Vector3(Random.Range(-15f, 15f), Random.Range(-5f, 5f), 0);
                    Flip(target);
                    md = cmove.MouseAngle(target, transform.position);
                }
            }
            else
            {
                // If the chosen nut was removed elsewhere, the squirrel falls back to wandering.
                status = "Move";
            }
        }
        else if (status == "Die")
        {
            transform.position += md.moveVector * ((Speed*1.4f) * md.moveFactor * Time.deltaTime);
        }

        
        
        
        
        
        if (mtmk.CheckStatus())
        {
            // Below a Time of 4, the squirrel switches to Die, and no shown path ever leaves Die.
            if (tmd.Time < 4)
            {
                status = "Die";
                // A squirrel more than 20 units from "Body" is removed at once. A closer one heads
                // for the first spawner within 20; with none, it keeps its old target.
                if (Vector3.Distance(GameObject.Find("Body").transform.position, transform.position) > 20)
                {
                    Destroy(gameObject);
                } else
                {
                    SquirrelSpawner[] points = FindObjectsOfType<SquirrelSpawner>();
                    foreach (SquirrelSpawner p in points) {
                        if (Vector3.Distance(p.gameObject.transform.position, transform.position) < 20)
                        {
                            target = p.gameObject.transform.position;
                            break;
                        }
                    }
                }
            }

            if (status == "Die" && Vector3.Distance(transform.position, target) < 1)
            {
                Destroy(gameObject);
            }
            // Only a wandering squirrel looks for nuts, and it takes the first one found within 12
            // units.
            if (status == "Move")
            {
                nuts = FindObjectsOfType<SquirrelGather>();
                foreach (SquirrelGather n in nuts)
                {
                    if (Vector3.Distance(n.gameObject.transform.position, transform.position) < 12)
                    {
                        gather = n;
                        status = "Get";
                        break;
                    }
                }
            }

            if (status == "Move")
            {
                target = transform.position + new Vector3(Random.Range(-15f, 15f), Random.Range(-5f, 5f), 0);
            }
            else if (status == "Get")
            {
                target = gather.gameObject.transform.position;
            }
            // Planting takes two decision ticks. Plant becomes Planting with a short 2.6 to 2.8
            // second wait, then the next tick calls Spread and returns to Move. Other ticks wait
            // 12.1 to 12.3 seconds.
            if (status == "Planting")
            {
                Spread();
                status = "Move";
            }
            if (status == "Plant")
            {
                status = "Planting";
            }
            if (status == "Planting")
            {
                mtmk.Start(Random.Range(0.1f, 0.3f) + 2.5f);
            }
            else
            {
                mtmk.Start(Random.Range(0.1f, 0.3f) + 12f);
            }
            md = cmove.MouseAngle(target, transform.position);
            Flip(target);
        }
    }

    /// <summary>
    /// flipX is set when the target lies to the right.
    /// </summary>
    public void Flip(Vector3 target)
    {
        if (target.x > transform.position.x)
        {
            spr.flipX = true;
        }
        else
        {
            spr.flipX = false;
        }
    }

    public void Spread()
    {
        RaycastHit hit;
        float ofx = 0f;
        float ofy = 0.5f;
        if (md.moveVector.x > 0)
        {
            ofx = 0.7f;
        }
        else
        {
            ofx = -0.7f;
        }
        // The ray starts 0.7 units ahead in the direction of travel, 0.5 up and 4 toward -z, then
        // looks along +z.
        if (Physics.Raycast(transform.position + new Vector3(ofx,ofy,-4), Vector3.forward, out hit, 10))
        {
            if (hit.transform.tag == "floor")
            {
                GameObject tr = null;
                Vector3 zF = new Vector3(0,10000,0);
                // The loop does not break, so the last TreeNames entry matching Plant picks the
                // prefab and its offset.
                for(int i = 0; i < Trees.Length; i++)
                {
                    if(Plant == TreeNames[i])
                    {
                        tr = Trees[i];
                        zF = zTree[i];
                    }
                }
                // Plant is cleared on any floor hit, even when no tree matched. If the ray misses
                // the floor, the name is kept.
                Plant = "";
                if (tr != null)
                {
                    GameObject plant = Instantiate(tr, hit.point + zF, transform.rotation);
                    plant.transform.parent = GameObject.Find("Folliage").transform;
                }
            }
            
        }
    }
}
