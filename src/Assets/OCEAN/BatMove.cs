/*
 * Runs a flying enemy that drifts along a heading, picks a new random heading every 4 to 5
 * seconds, and attacks the object named "Body" when it comes within TriggerDist. Two timers share
 * the work: the slow one (tmk2) chooses heading, sound and how many shots to fire, and the fast
 * one (tmk, 0.15 s) steps the three-frame wing animation and releases queued shots one per tick.
 * SetupSpawn puts the bat in a "spawn" mode where it eases to a point before it starts flying, and
 * Die drops the dropOnDeath item as a pickup.
 */
using UnityEngine;
using static CustomText;
public class BatMove : MonoBehaviour
{
    public float TriggerDist = 3.5f;
    public Sprite b1;
    public Sprite b2;
    public string batType = "brown";
    public string action = "fly";
    public string dropOnDeath = "batwing";
    SpriteRenderer spr;
    Sprite org;
    int dir = 1;
    public float Speed;
    CpuMovement.MoveDetails md;
    CpuMovement movement = new CpuMovement();
    public GameObject fireBall;
    Vector3 targ;

    Transform bdy;
    TimeKeeper tmk = new TimeKeeper();
    TimeKeeper tmk2 = new TimeKeeper();
    int frame = 0;
    int shots = 0;
    void Start()
    {
        spr = gameObject.GetComponent<SpriteRenderer>();
        bdy = GameObject.Find("Body").transform;
        org = spr.sprite;
        // The first heading aims at a random point within 5 units of the bat on x and y, so each
        // bat starts off in its own direction.
        md = movement.MouseAngle(transform.position + new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f),0), transform.position);
        tmk.Start(0.15f);
        tmk2.Start(4.5f);
        
    }
    public void SetupSpawn(Vector3 v)
    {
        targ = v;
        action = "spawn";
    }
    // Update is called once per frame
    void Update()
    {
        if (action == "fly")
        {
            // Movement is scaled by Speed, md.moveFactor and Time.deltaTime, so the distance
            // covered per second does not depend on frame rate.
            transform.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
        }
        else if (action == "spawn")
        {
            // Lerp with 5*deltaTime closes a fixed share of the remaining gap each frame, so the
            // bat never lands exactly on targ. The 0.1 threshold ends spawn mode. At 60 fps that
            // share is about 0.083, so a 10-unit gap becomes about 9.17 after one frame.
            transform.position = Vector3.Lerp(transform.position, targ, 5*Time.deltaTime);
            if (Vector3.Distance(transform.position, targ) < 0.1f)
            {
                action = "fly";
            }
        }
        if (tmk2.CheckStatus())
        {
            md = movement.MouseAngle(transform.position + new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f), 0), transform.position);
            // Leash: if the bat is more than 45 units from (30,30) in the XY plane, the random
            // heading is replaced by one aimed near (30,30), which pulls it back toward that area.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(30,30)) > 45)
            {
                md = movement.MouseAngle(new Vector3(30, 30, 0) + new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f), 0), transform.position);
            }
            // The int overload of Random.Range returns 0 to 19, so 13 to 19 pass: a 7-in-20 (35%)
            // chance of the sound on each retarget.
            if (Random.Range(0, 20) > 12)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            // Brown bats fire one shot at once. Blue bats queue 3 shots and every other type
            // queues 2; the fast timer then releases these on later ticks.
            if (Vector3.Distance(bdy.position, transform.position) < TriggerDist)
            {
                if (batType == "brown")
                {
                    ShootFireBall();
                }
                else if (batType == "blue")
                {
                    shots = 3;
                }
                else
                {
                    shots = 2;
                }
            }
            // The next retarget comes after 4.0 to 5.0 seconds, so bats spawned together drift out
            // of step.
            tmk2.Start(4.5f + UnityEngine.Random.Range(-0.5f , 0.5f));
        }
        if (tmk.CheckStatus())
        {   
            if (frame == 0)
            {
                spr.sprite = org;
            }
            if (frame == 1)
            {
                spr.sprite = b1;
            }
            if (frame == 2)
            {
                spr.sprite = b2;
            }
            // Ping-pong animation: dir flips at either end before the step, so frames run
            // 0,1,2,1,0,1,...
            if (dir > 0 && frame == 2 || dir < 0 && frame ==  0)
            {
                dir=-dir;
            }
            frame = frame + dir;

            // Queued shots go out one per 0.15 s animation tick, so a blue bat's 3 shots span
            // about 0.45 s.
            if (shots>0) { ShootFireBall();shots--; } 
            tmk.Start(0.15f);
            
        }
    }
    public void Die()
    {
        // The dropped object comes from InventorySquares.GetMagneticItem with the dropOnDeath name
        // and a count of 1, and it appears where the bat was.
        Instantiate(FindObjectOfType<InventorySquares>().GetMagneticItem(dropOnDeath, 1), transform.position, transform.rotation);
    }
    public void ShootFireBall()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // The fireball is nudged 0.001 toward negative z. Its shotArrow target direction is
        // computed once from Body's position at the moment of firing.
        Instantiate(fireBall, transform.position + new Vector3(0, 0, -0.001f), fireBall.transform.rotation).GetComponent<shotArrow>().trg = movement.MouseAngle(bdy.position, transform.position).moveVector;
    }
}
