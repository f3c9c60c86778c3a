/*
 * Runs a bird as a string state machine. It flies between random nearby points (Move), sometimes
 * flies to a crop that was within 80 units at start (Land), settles on it (OnPlant, then Plant),
 * and returns to its touchdown spot (OffPlant). Update does the per-frame motion and animation,
 * while decisions happen each time mtmk fires, every 4 s or every 7 s while landing. A perched
 * bird may harvest a ripe crop, spawning an item and new floor plants. Once timeOfDay falls below
 * 4 it switches to Die and is removed when far from Body.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class FinchMove : MonoBehaviour
{

    CpuMovement cmove = new CpuMovement();
    CpuMovement.MoveDetails md = new CpuMovement.MoveDetails();
    CropGrow[] cg;

    public Sprite[] sprites;
    public Sprite[] idle;

    public AudioClip wings;
    public AudioClip chirp;
    AudioSource audio;

    public GameObject Feather;
    public GameObject MagnetItem;

    /// <summary>
    /// Filled once in Start from crops within 80 units, and never refreshed.
    /// </summary>
    List<CropGrow> plants;

    public float Speed = 0.2f;
    /// <summary>
    /// DietPlants, RePlants and zMove are parallel arrays: the index of the matching diet name
    /// selects the prefab and z offset that Propogate uses.
    /// </summary>
    public string[] DietPlants;
    public GameObject[] RePlants;
    public float[] zMove;

    public string status = "Move";

    SpriteRenderer spr;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper mtmk = new CustomText.TimeKeeper();

    Vector3 target;
    Vector3 lastPlace;
    timeOfDay tmd;

    public CropGrow crop;

    int i;

    void Start()
    {
        tmd = FindObjectOfType<timeOfDay>();
        cg = FindObjectsOfType<CropGrow>();
        audio = gameObject.GetComponent<AudioSource>();
        plants = new List<CropGrow>();
        if(cg != null && cg.Length > 0)
        {
            foreach(CropGrow c in cg)
            {
                if(Vector3.Distance(transform.position, c.transform.position) < 80)
                {
                    plants.Add(c);
                }
            }
        }
        spr = gameObject.GetComponent<SpriteRenderer>();
        target = transform.position + new Vector3(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-3f, 3f), 0);
        Flip(target);
        md = cmove.MouseAngle(target, transform.position);
        audio.clip = wings;
        audio.Play();
        tmk.Start(0.1f);
        mtmk.Start(0.2f);
    }

    void Update()
    {
        if(tmk.CheckStatus())
        {
            // Idle frames play only while perched in Plant; every other state cycles the flight
            // frames. Both run at 0.2 s per frame.
            if(status != "Plant")
            {
                if(i >= sprites.Length)
                {
                    i = 0;
                }
                spr.sprite = sprites[i++];
                tmk.Start(0.2f);
            } else {
                if(i >= idle.Length)
                {
                    i = 0;
                }
                spr.sprite = idle[i++];
                tmk.Start(0.2f);
            }
        }

        if (status == "Move"  || status == "Die")
        {
            transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
        }

        if(status == "OnPlant")
        {
            transform.position = Vector3.Lerp(transform.position, target, Speed * Time.deltaTime);
            if(Vector3.Distance(transform.position, target) < 0.1f)
            {
                audio.clip = chirp;
                audio.Play();
                status = "Plant";
            }
        }

        if (status == "OffPlant")
        {            
            transform.position = Vector3.Lerp(transform.position, lastPlace, Speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, lastPlace) < 0.1f)
            {
                audio.clip = wings;
                audio.Play();
                status = "Move";
            }
        }

        if (status == "Land")
        {
            // If the chosen crop is gone the bird falls back to Move, though it still takes this
            // frame's step toward the target.
            if(crop == null)
            {
                status = "Move";
            }

            transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);

            // Arrival counts as within 1 unit. That spot is saved as lastPlace so OffPlant can
            // return to it.
            if(Vector3.Distance(transform.position, target) < 1f)
            {
                audio.clip = wings;
                audio.Play();
                status = "OnPlant";
                lastPlace = transform.position;
                Flip(target);
            }
        }

        if (mtmk.CheckStatus())
        {
            //if is getting dark, leave
            if(tmd.Time < 4.0f)
            {
                status = "Die";
            }

            if(status != "Land" && status != "OnPlant")
            {
                target = transform.position + new Vector3(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-3f, 3f), 0);
                // Integer Random.Range excludes the maximum, so this passes for 891 to 999 out of
                // 1 to 999, about 10.9% per tick. A perched bird can also be sent to another crop
                // here, which skips the harvest step below. With no plants, Range(0, 0) gives 0
                // and the index check rejects it.
                if (UnityEngine.Random.Range(1, 1000) > 890 && plants != null && status != "Die")
                {
                    int j = UnityEngine.Random.Range(0, plants.Count);
                    if (j < plants.Count && plants[j] != null)
                    {
                        status = "Land";
                        crop = plants[j];
                        target = crop.gameObject.transform.position;
                    }
                }
            }
            //if plant is found, go there and land.

            if(status == "Plant")
            {
                //chance of harvesting the plant
                if (UnityEngine.Random.Range(1, 1000) > 690)
                {
                    Harvest();
                }
                status = "OffPlant";
                if (Feather != null)
                {
                    GameObject d = Instantiate(Feather, transform.position + new Vector3(0, 0, -0.2f), Feather.transform.rotation);
                    Destroy(d, 35f);
                }
                Flip(lastPlace);
            }
            // Runs after the Flip toward lastPlace, so the final facing is set by the new target.
            Flip(target);
            md = cmove.MouseAngle(target, transform.position);

            if(status=="Die")
            {
                if(Vector3.Distance(GameObject.Find("Body").transform.position,transform.position) > 20f)
                {
                    Destroy(gameObject);
                }
            }

            if(status==("Land"))
            {
                mtmk.Start(7f);
            } else {
                mtmk.Start(4f);
            }
        }
    }

    public void Harvest()
    {
        if (crop != null)
        {
            // Only a crop with crnt at or above max, whose harvestOnClick name appears in
            // DietPlants, yields anything. Otherwise nothing is spawned, and the caller still
            // moves the bird to OffPlant.
            if (crop.crnt >= crop.max)
            {
                harvestOnClick hoc = crop.gameObject.GetComponent<harvestOnClick>();
                if (hoc != null)
                {
                    for (int i = 0; i < DietPlants.Length; i++)
                    {
                        if (DietPlants[i] == hoc.objName)
                        {
                            GameObject item = MagnetItem;
                            // These fields are written on the MagnetItem prefab before
                            // Instantiate, and the clone copies them. The spawned item therefore
                            // targets this bird and carries the lowercase crop name.
                            item.GetComponent<MagneticItemNature>().Target = this.gameObject;
                            item.GetComponent<MagneticItemNature>().ItemName = hoc.objName.ToLower();
                            GameObject g = Instantiate(item, transform.position + new Vector3(0, -2f, -0.2f), item.transform.rotation);
                            hoc.harvestPlant();
                            //spawn a new plant to near area
                            Propogate(RePlants[i], zMove[i]);
                            // About 29.9% of harvests (rolls 701 to 999) add two more plants,
                            // three in total.
                            if (UnityEngine.Random.Range(1, 1000) > 700)
                            {
                                Propogate(RePlants[i], zMove[i]);
                                Propogate(RePlants[i], zMove[i]);
                            }
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            status = "Move";
        }
    }

    public void Propogate(GameObject propPlant, float z)
    {
        // The ray starts at an integer offset of -20 to 19 units in x and y and 20 units back in
        // z. It is cast along the bird's forward axis for up to 150 units. A plant spawns only on
        // an object tagged floor and is parented under Folliage.
        RaycastHit hit;
        Vector3 half = new Vector3(UnityEngine.Random.Range(-20, 20), UnityEngine.Random.Range(-20, 20), -20);
        if (Physics.Raycast(transform.position + half, transform.forward, out hit, 150))
        {
            if (hit.transform.tag == "floor")
            {
                GameObject p = Instantiate(propPlant, hit.point + new Vector3(0,0,z), propPlant.transform.rotation);
                p.transform.parent = GameObject.Find("Folliage").transform;
            }
        }
    }
    
    /// <summary>
    /// flipX is set only when the point lies at a larger x than the bird.
    /// </summary>
    public void Flip(Vector3 target)
    {
        if(target.x > transform.position.x)
        {
            spr.flipX = true;
        } else
        {
            spr.flipX = false;
        }
    }
}
