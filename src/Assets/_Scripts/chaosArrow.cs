/*
 * Flies a homing arrow at the object named roboProp. On start it aims and plays its sound. Each
 * physics step it turns to face the player and moves along a direction refreshed every 0.32 s,
 * while its speed drains until it is removed. A short raycast along its forward axis damages any
 * object whose tag is listed in hitsTag.
 */
using UnityEngine;

public class chaosArrow : MonoBehaviour
{

    float speed = 4.5f;

    public Sprite[] aHead;
    public Sprite[] aBody;

    public SpriteRenderer head;
    public SpriteRenderer body;

    int directH = 1;
    int directB = 1;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper dmg = new CustomText.TimeKeeper();

    public float Damage;
    public string[] hitsTag;

    Vector3 travel;
    Vector3 plyr;

    int posH;
    int posB;

    // Use this for initialization
    void Start()
    {
        Shoot();
    }

    public void Shoot()
    {
        Fire();
        float angle = MouseAngle(plyr, transform.position);
        transform.eulerAngles = new Vector3(0, 0, angle-90 );
        tmk.Start(0.32f);
    }

    void FixedUpdate ()
    {
        plyr = GameObject.Find("roboProp").transform.position;
        float angle = MouseAngle(plyr, transform.position);
        transform.eulerAngles = new Vector3(0, 0, angle - 90);

        if (tmk.CheckStatus())
        {
            // The head ping-pongs while the body loops from 0. With three head sprites, posH runs
            // 1, 2, 2, 1, 0, 1, 2 and so on.
            posH += directH;
            if (posH == aHead.Length)
            {
                directH = -1;
                posH--;
            }
            else if (posH == 0)
            {
                directH = 1;
            }

            posB += directB;
            if (posB == aBody.Length)
            {
                posB = 0;
            }

            body.sprite = aBody[posB];
            head.sprite = aHead[posH];

            travel = DifXY(plyr + new Vector3(0, 0.1f, 0));
            tmk.Start(0.32f);
        }

        transform.position += (travel * Time.deltaTime * speed);
        // Speed falls 0.025 per step. It reaches 0 after 180 steps, after which the arrow drifts
        // backward, and drops below -0.5 after 201 steps, about 4 s at Unity's default 0.02 s
        // fixed step.
        speed -= 0.025f;

        if(speed < -0.5f)
        {
            Destroy(gameObject);
        }

        RaycastHit hit;
        // Only colliders on layer 8 within 2 units are tested.
        int layerMask = 1 << 8;
        if (Physics.Raycast(transform.position, transform.forward, out hit, 2, layerMask))
        {
            for (int i = 0; i < hitsTag.Length; i++)
            {
                if (hit.transform.tag == hitsTag[i])
                {
                    UnitHealth u = hit.transform.gameObject.GetComponent<UnitHealth>();
                    if (u != null)
                    {
                        u.DealDamage(Damage);
                    }
                    else
                    {
                        // Targets without UnitHealth have their damage sent to the scene's shotHit
                        // instead.
                        FindObjectOfType<shotHit>().DealDamage(Damage, true);
                    }
                    Destroy(gameObject);
                }
            }
        }

        dmg.CheckStatus();
    }

    /// <summary>
    /// Returns the counter-clockwise angle in degrees from the +y axis to the target, in [0, 360).
    /// For a target straight to the right, Atan2(1, 0) = 90 is returned as 270, and the caller sets
    /// z rotation 180.
    /// </summary>
    public float MouseAngle(Vector3 plyer, Vector3 arrow)
    {

        float MAngle = 0;

        Vector2 dif = (new Vector2(plyer.x, plyer.y) - new Vector2(arrow.x, arrow.y));
        MAngle = Mathf.Atan2(dif.x, dif.y);

        float pAngle = MAngle * Mathf.Rad2Deg;

        if (pAngle > 0)
        {
            MAngle = (360 - (pAngle));
        }
        else
        {
            MAngle = (pAngle * -1);
        }

        return MAngle;
    }

    public void Fire()
    {
        plyr = GameObject.Find("roboProp").transform.position;
        travel = DifXY(plyr + new Vector3(0, 0.1f, 0));
        gameObject.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Divides each axis by the distance, giving a unit vector toward the target, so speed alone
    /// sets how fast the arrow travels.
    /// </summary>
    public Vector3 DifXY(Vector3 target)
    {

        float d = Vector3.Distance(transform.position, target);
        float x = (target.x - transform.position.x) / d;
        float y = (target.y - transform.position.y) / d;
        float z = (target.z - transform.position.z) / d;
        return new Vector3(x, y, z);

    }
}
