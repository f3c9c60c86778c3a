/*
 * Runs one bee hive whose Population, from 0 to 9, picks the face sprite. A timer fires every 5 s:
 * it sends a bee out when tmd.Time is above 3.01, or turns stored honey into a new bee when
 * tmd.Time is under 1. Spawned bees hold a back-reference and call ReturnBee, which adds honey and
 * may queue a crop name in potentialCrop until a lucky hatch promotes it. The player can drop held
 * bees in, and clicking with the robot idle and over 100 honey harvests a jar and may release
 * every bee to attack.
 */
using System.Collections.Generic;
using UnityEngine;

public class beeHive : MonoBehaviour
{
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public GameObject Bee;
    public GameObject HoneyObj;
    GameObject wheel;
    public float honey = 0;
    public int Population = 1;
    public int ttlePopulation = 1;
    public float beeCost = 45;
    /// <summary>
    /// The tmd.Time threshold above which the hive sends bees out.
    /// </summary>
    float time = 3.01f;
    MouseItem mi;
    bool mouseOver;
    public Sprite[] FaceSprite;

    public List<string> acceptedCrop;
    public List<string> potentialCrop;
    timeOfDay tmd;

    // Start is called before the first frame update
    void Start()
    {
        wheel = GameObject.Find("Wheel");
        potentialCrop = new List<string>();
        mi = FindObjectOfType<MouseItem>();
        // FaceSprite is indexed by Population, so it needs an entry for every count from 0 to 9.
        gameObject.GetComponent<SpriteRenderer>().sprite = FaceSprite[Population];
        tmd = FindObjectOfType<timeOfDay>();
        tmk.Start(Random.Range(1.4f, 5.5f));
    }

    // Update is called once per frame
    void Update()
    {
        if (mouseOver)
        {
            if (Input.GetMouseButtonUp(0))
            {
                if(mi.ItemName == "bee")
                {
                    int held = mi.quantity;
                    // Adds bees one at a time while the hive holds fewer than 9; once full, the
                    // hand is reset, so 5 held over a hive of 7 adds 2 and the other 3 are cleared
                    // with the hand.
                    for (int n = 0; n < held; n++)
                    {
                        if (Population < 9)
                        {
                            Population++;
                            mi.quantity--;
                            if (mi.quantity == 0)
                            {
                                mi.Reset();
                                break;
                            }
                        }
                        else
                        {
                            mi.Reset();
                        }
                    }
                    UpdateImage();
                }
            }
        }
        // Checked every frame but rescheduled 5 s after each firing, so after its random first
        // delay the hive acts at most once per 5 s.
        if (tmk.CheckStatus())
        {
            if (Population  >0)
            {
                // One bee leaves per tick; bees already out are not counted in Population.
                if (tmd.Time > time)
                {
                    GameObject bee = Instantiate(Bee, transform.position + new Vector3(0, 0.2f, -0.001f), Bee.transform.rotation);
                    Population--;
                    bee.GetComponent<BeeMove>().bhv = this;
                    bee.transform.parent = GameObject.Find("Folliage").transform;
                    UpdateImage();
                }
                else if(tmd.Time < 1f)
                {
                    // Hatching needs honey strictly above beeCost, and it then sets honey to zero
                    // rather than subtracting beeCost.
                    if (Population < 9 && honey > beeCost) {
                        Population++;
                        honey = 0f;
                        // Range(0, 100) gives 0..99, and 13 of those are divisible by 8, so about
                        // 13% of hatches promote one random potential crop; the name also stays in
                        // potentialCrop.
                        if ((Random.Range(0, 100) ) % 8 == 0 && potentialCrop.Count > 0)
                        {
                            int cropIndex = (Random.Range(0, 100)) % potentialCrop.Count;
                            if (!acceptedCrop.Contains(potentialCrop[cropIndex]))
                            {
                                acceptedCrop.Add(potentialCrop[cropIndex]);
                                Debug.Log(potentialCrop[cropIndex]);
                            }
                        }
                    }
                  
                    UpdateImage();
                }
            }
            tmk.Start(5f);
        }
    }

    public void UpdateImage()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = FaceSprite[Population];
    }

    private void OnMouseOver()
    {
        
        mouseOver = true;
        // Flags the MouseItem while the cursor is over the hive and clears the flag on exit.
        mi.capture = true;
    }
    private void OnMouseExit()
    {
        mouseOver = false;
        mi.capture = false;
    }

    private void OnMouseUp()
    {
        RotateAround ra = GameObject.Find("roboProp").GetComponent<RotateAround>();
        float dist = Vector3.Distance(ra.gameObject.transform.position, transform.position);
        // Harvest requires both robot actions to be 'waiting' and the robot to be within 4 units.
        if (ra.action == "waiting" && ra.action2 == "waiting" && dist < 4f)
        {
           
            // loot the honey..
            if (honey > 100)
            {
                // action2 is used when the Wheel object is to the right of the hive, and action
                // otherwise.
                if (wheel.transform.position.x > transform.position.x)
                {
                    ra.action2 = "harvest";
                }
                else
                {
                    ra.action = "harvest";
                }
                Instantiate(HoneyObj, transform.position, HoneyObj.transform.rotation);
                // Honey must be strictly above 100, so exactly 100 is refused; 150 leaves 50.
                honey -= 100;
                DefendHive();

            }
            else
            {
                FindObjectOfType<notifyMessage>().CreateMessage("Not Enough Honey!   ", 0f);
            }
        }
    }

    // send the angry goons
    public void DefendHive()
    {
        // With no Consume in the scene, or with Smoke above zero, no bees are released.
        Consume csm = FindObjectOfType<Consume>();
        if( csm != null)
        {
            if (csm.Smoke > 0f)
            {
                // if using the smoker, don't react.
            }
            else
            {
                // just scatter them all.
                while (Population > 0)
                {
                    // Every bee in the hive spawns in attack mode at a random offset, which leaves
                    // Population at 0.
                    float a = Random.Range(-0.3f, 0.5f);
                    float b = Random.Range(-0.3f, 0.5f);
                    GameObject g = Instantiate(Bee, transform.position + new Vector3(a, b, -0.001f), Bee.transform.rotation);
                    Population = Population - 1;
                    g.GetComponent<BeeMove>().bhv = this;
                    g.GetComponent<BeeMove>().AttackMode = true;
                    UpdateImage();
                }
            }
        }
    }
    // comeback
    public void ReturnBee(float honeyBrought, string potential)
    {
        // 'empty' means nothing was found; names already in either list are skipped, so each crop
        // is queued at most once.
        if(potential != "empty" && !acceptedCrop.Contains(potential) && !potentialCrop.Contains(potential))
        {
            potentialCrop.Add(potential);
        }
        // A returning bee is not counted when the hive is already at 9, but its honey is still
        // added.
        if (Population < 9)
            Population += 1;
        honey += honeyBrought;
        UpdateImage();
    }

    
}
