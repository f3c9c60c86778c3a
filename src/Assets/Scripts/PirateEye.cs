/*
 * Drives a floating enemy that drifts, then shoots at the object named "Body" once it comes within
 * 3.5 units. Every 2.25 seconds (1.25 for the first round) it picks a new heading. While
 * attacking, each round also spawns, fires or discards a child pistol facing the body's side, and
 * starts a 0.1-second tick timer that steps a sprite blink sequence. Every frame, movement is
 * applied to the parent transform using the last heading chosen.
 */
using UnityEngine;

public class PirateEye : MonoBehaviour
{
    public float Speed = 2;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmkI = new CustomText.TimeKeeper();
    public Sprite half;
    public Sprite Close;
    Sprite orgn;
    public string action = "wander";
    Transform bdy;
    CpuMovement movement = new CpuMovement();
    CpuMovement.MoveDetails md;
    public GameObject Pistol;
    int eye = 0;
    GameObject gpistol;

    public Vector3 pstL;
    public Vector3 pstR;
    private bool pistolRight;
    // Use this for initialization
    void Start()
    {
        bdy = GameObject.Find("Body").transform;
        orgn = gameObject.GetComponent<SpriteRenderer>().sprite;
        // The original sprite is saved first so the blink sequence can restore it, and the eye
        // starts closed.
        gameObject.GetComponent<SpriteRenderer>().sprite = Close;
        md = movement.MouseAngle(transform.position + new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), 0), transform.position);
        tmk.Start(1.25f);
        tmkI.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        transform.parent.position += md.moveVector * (Speed * md.moveFactor * Time.deltaTime);
        if (tmk.CheckStatus())
        {
            if (action == "wander")
            {
                md = movement.MouseAngle(transform.position + new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), 0), transform.position);
            }else
            {
                // Once attacking, headings aim at the body with up to half a unit of jitter
                // instead of at a random point up to five units around.
                md = movement.MouseAngle(bdy.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0), transform.position);
            }
                
            if (Vector3.Distance(bdy.position, transform.position) <3.5f)
            {
                // Nothing in this class sets the action back to wander, so after the first
                // approach the enemy keeps homing on the body.
                action = "attack";
                if (gpistol != null)
                {
                    if (bdy.position.x > transform.position.x)
                    {
                        // A pistol on the wrong side is destroyed without firing, and the next
                        // round, 2.25 seconds later, spawns one on the correct side.
                        if (!pistolRight)
                        {
                            Destroy(gpistol);
                            gpistol = null;
                        }
                        else
                        {
                            gpistol.GetComponent<FireFlintLock>().Fire(new Vector3(0.37f, 0.1f, 0));
                        }
                    }
                    else
                    {
                        if (pistolRight)
                        {
                            Destroy(gpistol);
                            gpistol = null;
                        }
                        else
                        {
                            gpistol.GetComponent<FireFlintLock>().Fire(new Vector3(-0.37f, 0.1f, 0));
                        }
                    }
                }
                else
                {
                    if (bdy.position.x > transform.position.x)
                    {
                        pistolRight = true;
                        // Local position is set again after parenting, so pstR and pstL act as
                        // offsets relative to this eye.
                        gpistol = Instantiate(Pistol, pstR, Pistol.transform.rotation);
                        gpistol.transform.eulerAngles = new Vector3(0, 0, 0);
                        gpistol.transform.parent = transform;
                        gpistol.transform.localPosition = pstR;
                        gpistol.GetComponent<FireFlintLock>().Fire(new Vector3(0.37f, 0.1f, 0));
                    }
                    else
                    {
                        pistolRight = false;
                        gpistol = Instantiate(Pistol, pstL, Pistol.transform.rotation);
                        gpistol.transform.parent = transform;
                        gpistol.transform.localPosition = pstL;
                        gpistol.GetComponent<FireFlintLock>().Fire(new Vector3(-0.37f, 0.1f, 0));
                    }
                }
                // Restarting this timer does not reset eye, so a new attack round during a
                // sequence continues from the current step.
                tmkI.Start(0.1f);
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = Close;
            }
            tmk.Start(2.25f);
        }

        if (tmkI.CheckStatus())
        {
            if (eye == 0)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = half;
            }
            if (eye == 1)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = orgn;
            }

            if (eye == 10)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = half;
            }
            // The comparison uses the value before the increment. Ticks run half-open at eye 0,
            // open at 1, half-open at 10 and closed at 12. On the tick where eye was 31 it reaches
            // 32, resets and stops, about 3.2 seconds in total.
            if (eye++ == 12)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = Close;
            }
            if (eye == 32)
            {
                eye = 0;
                tmkI.Stop();
            }
            else
            {
                tmkI.Start(0.1f);
            }
        }
    }
}
