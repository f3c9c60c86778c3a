/*
 * Drives an enemy through four string states held in status: move, wait, attack and die. Target
 * picks a destination and resets status to move. Update walks toward that destination until the
 * distance stops shrinking, then waits. On each tmk tick while waiting, it attacks a player within
 * 4.5 units with a three-arrow volley or wanders to a new random point. Die runs from Update at
 * nightfall or from another component; it sends the creature toward a nearby shadow while its
 * sprites fade out.
 */
using UnityEngine;

public class ChaosCreature : MonoBehaviour {

    CpuMovement cpu;
    CpuMovement.MoveDetails moveDetails;
    float Speed = 1.5f;

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmkSprite = new CustomText.TimeKeeper();

    /// <summary>
    /// Arrows left in the current volley; it is refilled to 3 when the creature retargets the
    /// player.
    /// </summary>
    int shots = 3;

    Vector3 target;
    Transform player;
    /// <summary>
    /// Distance to target at the previous step. Movement continues only while the new distance is
    /// no larger, which is how reaching or overshooting the target is detected.
    /// </summary>
    float ldist;
    public GameObject Arrow;

    public Sprite[] move;
    int i;

    Color c = new Color(1, 1, 1, 0);

    string status = "move";

    timeOfDay timeDay;

    void Start () {
        timeDay = FindObjectOfType<timeOfDay>();
        target = transform.position;
        player = GameObject.Find("roboProp").transform;
        cpu = new CpuMovement();
        Target(true);
        tmk.Start(3.25f);
        tmkSprite.Start(0.2f);
    }

    public void FireArrow()
    {
        GameObject a = Instantiate(Arrow, transform.position, Arrow.transform.rotation);
    }

    /// <summary>
    /// Sets y rotation to 180 when the point of interest lies at a larger x, and to 0 otherwise. In
    /// attack that point is the player; in every other state it is the target.
    /// </summary>
    public void CorrectPosition()
    {
        if (status == "attack")
        {
            if (transform.position.x < player.position.x)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (transform.position.x < target.x)
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

	public void Target(bool rand = false)
    {
        if (rand)
        {
            // The random offset is added to the previous target, not the current position, so each
            // pick moves the destination by up to 5 units per axis.
            float xChange = UnityEngine.Random.Range(-5f, 5f);
            float yChange = UnityEngine.Random.Range(-5f, 5f);
            target += new Vector3(xChange, yChange, 0);
        }
        else
        {
            target = player.position;
        }

        status = "move";
        ldist = Vector3.Distance(transform.position, target);
        moveDetails = cpu.MouseAngle(target, transform.position);
        CorrectPosition();
    }

    /// <summary>
    /// Returns the first ShadowStrength object within 5 units, in FindObjectsOfType order. With
    /// none nearby it returns the world origin, which Die then walks toward.
    /// </summary>
    public Vector3 GetShadow()
    {
        ShadowStrength[] l = FindObjectsOfType<ShadowStrength>();

        for (int i = 0; i < l.Length; i++)
        {
            float tDist = Vector3.Distance(transform.position, l[i].gameObject.transform.position);

            if(tDist < 5)
            {
                return l[i].gameObject.transform.position;
            }
        }

        return Vector3.zero;
    }

	public void Die()
    {
        target = GetShadow();
        ldist = Vector3.Distance(transform.position, target);
        moveDetails = cpu.MouseAngle(target, transform.position);
        CorrectPosition();

        status = "die";
    }

    /// <summary>
    /// Any light with nonzero intensity within 8 units makes the creature die instead of attacking.
    /// </summary>
    public void GetLight()
    {
        Light[] l = FindObjectsOfType<Light>();

        if(l.Length > 0)
        {
            for (int i = 0; i < l.Length; i++)
            {
                float tDist = Vector3.Distance(transform.position, l[i].gameObject.transform.position);
                if (tDist < 8)
                {
                    if(l[i].intensity != 0)
                    {
                        Die();
                        return;
                    }
                }
            }
        }
    }

	void Update () {

        if (tmkSprite.CheckStatus())
        {
            // Frames step toward the last sprite while moving or dying, and back toward frame 0
            // while waiting or attacking, clamped at both ends.
            if(status == "move" || status == "die")
            {
                if(i < move.Length-1)
                {
                    i++;
                }
            }
            else
            {
                if(i > 0)
                {
                    i--;
                }
            }
            gameObject.GetComponent<SpriteRenderer>().sprite = move[i];
            tmkSprite.Start(0.2f);
        }

        if(timeDay.Time > 5.5f && status != "die")
        {
            Die();
        }

        if (tmk.CheckStatus())
        {
            if(status == "wait")
            {
                if(Vector3.Distance(player.position, transform.position) < 4.5f)
                {
                    status = "attack";
                    target = player.position;
                    GetLight();
                }
                else
                {
                    Target(true);
                }
            } else if (status == "attack")
            {
                // Because tmk restarts at 1.25 s, a volley is three shots 1.25 s apart, and the
                // fourth tick sends the creature after the player.
                if(shots > 0)
                {
                    CorrectPosition();
                    FireArrow();
                    shots--;
                }
                else
                {
                    Target();
                    shots = 3;
                }
                tmk.Start(1.25f);
            }
        }

        if (status == "move" || status == "die")
        {
            if (status == "die")
            {
                gameObject.transform.Find("chaoscreatureeye").GetComponent<SpriteRenderer>().color = Color.clear;
                SpriteRenderer[] spr = gameObject.GetComponentsInChildren<SpriteRenderer>();
                for (int i = 0; i < spr.Length; i++)
                {
                    // Lerping by Time.deltaTime cuts alpha by about that fraction per frame, so at
                    // a steady frame rate it falls from 1 to below 0.1 in roughly 2.3 s. Only the
                    // first renderer's alpha decides when the object is destroyed.
                    spr[i].color = Color.Lerp(spr[i].color, c, Time.deltaTime);
                }
                if (spr[0].color.a < 0.1f)
                {
                    Destroy(gameObject);
                }
            }

            //move
            float mdist = Vector3.Distance(transform.position, target);
            if (mdist <= ldist)
            {
                transform.position += moveDetails.moveVector * (Speed * moveDetails.moveFactor * Time.deltaTime);
                ldist = mdist;
            }
            else
            {
                // Reaching or overshooting the target starts a 1.25 s wait. A dying creature keeps
                // its die status and just stops moving.
                tmk.Start(1.25f);
                if (status == "move")
                {
                    status = "wait";
                }
            }
        }

    }
}
