/*
 * Sets a shadow sprite's alpha from the time of day and may spawn a ChaosCreature beside it at
 * night or on deep underworld levels. Start reads the PlanetSelect underworld level and the
 * timeOfDay source. FixedUpdate refreshes alpha every 5 steps while near the player's Body, or
 * every 60 beyond 30 units. Each time the 10 s timer expires, it rolls a spawn chance.
 */
using UnityEngine;

public class ShadowStrength : MonoBehaviour
{
    public float Str = 0.8f;
    public float btm = 0.1f;
    public float div =  7f;
    private int checkFrames = 5;
    private int frameCount;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private timeOfDay tmd;
    public GameObject ChaosCreature;
    private Transform bdy;
    private bool ovrd;
    public int rand = 95;
    public int und;

    // Start is called before the first frame update
    void Start()
    {
        var timeControl = GameObject.Find("TimeControl");
        bdy = GameObject.Find("Body").transform;
        var ps = FindObjectOfType<PlanetSelect>();
        if (ps != null) {
            // Underworld levels above 3 allow spawning at any time of day and start the spawn
            // timer at once.
            if (ps.underworld > 3) {
                ovrd = true;
                if (ChaosCreature != null) {
                    tmk.Start(10);
                }
            }
            und = ps.underworld;
            // Levels outside 0 to 12 count as 0.
            if (und < 0 || und > 12) {
                und = 0;
            }
        }
        // Without a TimeControl object, the first alpha is left for FixedUpdate to set.
        if (timeControl == null) {
            tmd = FindObjectOfType<timeOfDay>();
            return;
        } else {
            tmd = timeControl.GetComponent<timeOfDay>();
        }
        // Alpha is Time / div clamped to btm..Str; e.g. Time 4 gives 0.571, and Time 7 gives 1,
        // clamped to 0.8.
        var TimeD = tmd.Time / div;
        if (TimeD > Str) {
            TimeD = Str;
        }
        if (TimeD < btm) {
            TimeD = btm;
        }
        var cl = this.gameObject.GetComponent<SpriteRenderer>().color;
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(cl.r, cl.g, cl.b, TimeD);
        frameCount = 0;
    }

    

    // Update is called once per frame
    void FixedUpdate() {

        if (tmd != null) {
            if (frameCount == checkFrames) {

                if (Vector3.Distance(bdy.position, this.transform.position) < 30) {

                    var TimeD = tmd.Time;
                    // While time is decreasing and below 3, the spawn timer is started whenever
                    // TimePassed reports below zero.
                    if (tmd.incr < 0 && TimeD < 3f && ChaosCreature != null && tmk.TimePassed() < 0) {
                        tmk.Start(10);
                    }
                    TimeD = TimeD / div;
                    if (TimeD > Str) {
                        TimeD = Str;
                    }
                    if (TimeD < btm) {
                        TimeD = btm;
                    }
                    var cl = this.gameObject.GetComponent<SpriteRenderer>().color;
                    this.gameObject.GetComponent<SpriteRenderer>().color = new Color(cl.r, cl.g, cl.b, TimeD);
                    checkFrames = 5;
                } else {
                    checkFrames = 60;
                }
                frameCount = 0;
            }
            frameCount++;
        }
        if (tmk.CheckStatus()) {
            // Passes when the 0..99 roll exceeds rand - und: with 95 and und 0 only 96 to 99 pass
            // (4%), and und 12 lets 84 to 99 pass (16%).
            if (Random.Range(0, 100) > (rand - und)) {
                if (tmd.Time < 3f || ovrd) {
                    if (tmd.spawn) {
                        var folliage = GameObject.Find("Folliage");
                        // Spawned 0.5 units up and 0.1 lower on z, parented under "Folliage".
                        var creature = Instantiate(ChaosCreature, this.transform.position + new Vector3(0, 0.5f, -0.1f), ChaosCreature.transform.rotation);
                        creature.transform.parent = folliage.transform;
                    }
                }
            }
            tmk.Start(10);
        }
    }
}
