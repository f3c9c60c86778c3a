/*
 * Drives a harvester through a string state machine. In Move it wanders toward random points
 * within 15 units. When it passes a ripe crop it switches to Harvest and glides onto it. On
 * arrival it switches to Hover, and on the next decision tick it spawns a light, parents the crop
 * to itself and switches to Steal. In Steal it rises while shrinking the crop, and it is destroyed
 * at the tick after that. Decisions happen only when tmk.CheckStatus() passes, and blk restores
 * the normal sprite after each blink.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HarvesterMove : MonoBehaviour
{
    private CpuMovement move = new CpuMovement();
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private CustomText.TimeKeeper blk = new CustomText.TimeKeeper();
    public float Speed = 0.2f;
    private CpuMovement cmove = new CpuMovement();
    private CpuMovement.MoveDetails md = new CpuMovement.MoveDetails();
    private CropGrow[] cg;
    private List<CropGrow> plants;
    public string status = "Move";
    public Sprite Blink;
    public GameObject Light;
    private SpriteRenderer spr;
    private Vector3 target;
    private Sprite orgn;
    public GameObject CropCircle;
    private Transform cropParent;
    // Start is called before the first frame update
    void Start()
    {
        // Only crops within 60 units at spawn time become candidates; crops created later are
        // never considered.
        cg = FindObjectsOfType<CropGrow>();
        plants = new List<CropGrow>();
        if (cg != null && cg.Length > 0)
        {
            foreach (CropGrow c in cg)
            {
                if (Vector3.Distance(transform.position, c.transform.position) < 60)
                {
                    plants.Add(c);
                }
            }
        }
        spr = transform.Find("back").GetComponent<SpriteRenderer>();
        orgn = spr.sprite;
        target = transform.position+ new Vector3(UnityEngine.Random.Range(-15f, 15f), UnityEngine.Random.Range(-15f, 15f), 0);
        md = cmove.MouseAngle(target, transform.position);
        // The short first delay makes the first decision come almost at once; later decisions use
        // the 8 restart.
        tmk.Start(0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (status == "Move")
        {
            transform.position -= md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
        }
        if (status == "Harvest")
        {
            // The Lerp eases toward the target and slows near it, which is why reaching Hover uses
            // the 0.1 distance threshold instead of an exact match.
            transform.position = Vector3.Lerp(transform.position, target, Speed * md.moveFactor * Time.deltaTime);
        } else if(status=="Steal")
        {
            transform.position += new Vector3(0f, 0.03f, 0f);
            // With the default Speed of 0.2, each frame moves the crop 0.4*deltaTime of the
            // remaining way. Because the crop is reparented to the harvester in Hover, its
            // localPosition shrinks toward the harvester's origin.
            cropParent.localScale = Vector3.Lerp(cropParent.localScale, new Vector3(0, 0, 0), Speed * 2 * Time.deltaTime);
            cropParent.localPosition = Vector3.Lerp(cropParent.localPosition, new Vector3(0, 0, 0), Speed * 2 * Time.deltaTime);

        }
        if (tmk.CheckStatus())
        {
            // A Steal tick means a full interval has passed since the crop was grabbed, so the
            // harvester leaves with it.
            if (status=="Steal")
            {
                Destroy(gameObject);
            }
            if(status=="Hover" )
            {
		        // The light sits 2.9 units below the harvester and is parented so it follows the
		        // rising harvester.
		        GameObject node=Instantiate(Light, transform.position+new Vector3(0f, -2.9f , 0.1f), transform.rotation);
		        node.transform.parent = transform;
                status = "Steal";
                cropParent.parent = transform;
            }
            // A new wander target and a blink happen on every decision tick, including Hover and
            // Steal ticks, where the target is then unused.
            target = transform.position + new Vector3(UnityEngine.Random.Range(-15f, 15f), UnityEngine.Random.Range(-15f, 15f), 0);
            spr.sprite = Blink;
            blk.Start(0.3f);
            if (plants.Count > 0 && status=="Move")
            {
                int rand = UnityEngine.Random.Range(0, plants.Count);
                // A crop qualifies only if it still exists, is within 12 units and has crnt above
                // max. Only one random candidate is tried per tick.
                if (plants[rand] != null && Vector3.Distance(transform.position, plants[rand].transform.position) < 12 && plants[rand].crnt > plants[rand].max)
                {
                    // The target is 1 unit above the crop and 0.2 closer on z, so the harvester
                    // stops over the crop and in front of it.
                    target = plants[rand].transform.position + new Vector3(0f, 1f, -0.2f);
                    status = "Harvest";
                    GetCrop(plants[rand].transform);
                }
            }
            md = cmove.MouseAngle(target, transform.position);
            tmk.Start(8f);
        }
        if (Vector3.Distance(target, transform.position) < 0.1f && status =="Harvest")
        {
            status = "Hover";
        }
        if (blk.CheckStatus())
        {
            spr.sprite = orgn;
            blk.Stop();
        }
    }

    /// <summary>
    /// Climbs from the given transform through its parent and grandparent, and also one level past
    /// a tagged parent. Any crop-tagged level found later replaces cropParent, so the highest
    /// tagged ancestor within that reach is the one moved and shrunk during Steal.
    /// </summary>
    public void GetCrop(Transform parent)
    {
        if (parent.tag == "crop")
        {
            cropParent = parent;
        }
        if (parent.parent.tag == "crop")
        {
            cropParent = parent.parent;
        }
        if (cropParent != null && cropParent.parent.tag == "crop")
        {
            cropParent = cropParent.parent;
        }
    }
}
