/*
 * Moves a decorative butterfly in straight legs toward random points, sometimes toward a nearby
 * crop, picking a new target every 4 s. Start caches the crops within 30 units once. Update moves
 * the butterfly along the current MoveDetails and, on each timer tick, retargets and updates
 * facing. Once the time of day drops below 4, the butterfly keeps flying and is removed when more
 * than 20 units from "Body".
 */
using System.Collections.Generic;
using UnityEngine;

public class ButterflyMove : MonoBehaviour
{
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private CpuMovement cmove = new CpuMovement();
    private CpuMovement.MoveDetails md = new CpuMovement.MoveDetails();
    private CropGrow[] cg;
    private List<CropGrow> plants;
    Animator am; private SpriteRenderer spr;
    Vector3 target;
    private timeOfDay tmd;
    public float Speed = 0.2f;
    /// <summary>
    /// Only "Move" and "Die" move the butterfly; any other value freezes it.
    /// </summary>
    public string status = "Move";
    // Start is called before the first frame update
    void Start() {
        cg = FindObjectsOfType<CropGrow>();
        tmd = FindObjectOfType<timeOfDay>();
        plants = new List<CropGrow>();
        if (cg != null && cg.Length != 0) {
            foreach (CropGrow c in cg) {
                if (Vector3.Distance(this.transform.position, c.transform.position) < 30f) {
                    plants.Add(c);
                }
            }
        }
        spr = this.gameObject.GetComponent<SpriteRenderer>();
        am = this.gameObject.GetComponent<Animator>();
        target = this.transform.position + new Vector3(Random.Range(-10.0f, 10.0f), Random.Range(-5.0f, 5.0f), 0f);
        Flip(target);
        md = cmove.MouseAngle(target, this.transform.position);
        am.Play("Butterfly");
        // The short first interval makes the first retarget almost immediate.
        tmk.Start(0.1f);
    }

    // Update is called once per frame
    void Update() {
        if (status == "Move" || status == "Die")
        {
            this.transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
        }
        if (tmk.CheckStatus()) {
            if (tmd.Time < 4f) { status = "Die"; }
            if (status == "Die" && Vector3.Distance(GameObject.Find("Body").transform.position, this.transform.position) > 20f) {
                Destroy(this.gameObject);
            }
            target = this.transform.position + new Vector3(Random.Range(-10.0f, 10.0f), Random.Range(-5.0f, 5.0f), 0f);
            if (plants != null && plants.Count > 0)
            {
                var random = Random.Range(0, plants.Count);
                // The randomly picked plant replaces the random point only if it still exists and
                // is within 8 units; otherwise the random offset (up to 10 on x, 5 on y) stands.
                if (plants[random] != null && Vector3.Distance(this.transform.position,plants[random].transform.position) < 8f)
                {
                    target = plants[random].transform.position;
                }
            }
            md = cmove.MouseAngle(target, this.transform.position);
            Flip(target);
            tmk.Start(4f);
        }
    }

    public void Flip(Vector3 target) {
        if (target.x < this.transform.position.x) {
            spr.flipX = true;
        }else{
            spr.flipX = false;
        }
    }
}
