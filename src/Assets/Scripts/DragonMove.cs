/*
 * Runs a dragon enemy on three CustomText.TimeKeeper timers that Update polls every frame. It
 * starts in "Spawn", easing toward Target, then switches to "Move" and flies along the direction
 * held in md. The roam timer fires first after 0.1 s and then every 4 s: it picks a new Target,
 * either back to Leash or a random nearby point, and refills the fireball budget. The attack timer
 * fires first after 7 s and then every 0.22 s, shooting a random AttackObj prefab at the object
 * named "Body" while budget remains. The flap timer replays the wing clip.
 */
using UnityEngine;

public class DragonMove : MonoBehaviour {
	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	CustomText.TimeKeeper atk = new CustomText.TimeKeeper();
	CustomText.TimeKeeper flap = new CustomText.TimeKeeper();

    public GameObject[] AttackObj;
    public AudioClip[] clips;

    CpuMovement cmove = new CpuMovement();
	CpuMovement.MoveDetails md = new CpuMovement.MoveDetails();
	
    public float Speed = 0.2f;
    private Transform player;
    
    public Transform face;
    public Transform face2;
    public Vector3 Target;
    public Vector3 Leash;
    public string status = "Spawn";
    private SpriteRenderer spr;
    private int shots;

	void Start () {
        player = GameObject.Find("Body").transform;
        // Heading toward the spawn Target is worked out here, so "Move" has a direction even
        // before the first roam tick replaces it.
        md = cmove.MouseAngle(Target, transform.position);
        spr = gameObject.GetComponent<SpriteRenderer>();
        gameObject.GetComponent<AudioSource>().clip = clips[0];
        gameObject.GetComponent<AudioSource>().Play();
        tmk.Start(0.1f);
        atk.Start(7F);
        flap.Start(2.1f);
	}
    /// <summary>
    /// ShootFireBall reads the flipX set here to choose which mouth transform to fire from, so
    /// facing and shot origin stay matched.
    /// </summary>
    public void Flip(Vector3 Target)
    {
        if(Target.x < transform.position.x)
        {
            spr.flipX = true;
        }
        else
        {
            spr.flipX = false;
        }
    }

    void Update ()
    {
        if(status == "Move")
        {
            // md changes only on a roam tick, so the dragon flies in a straight line for up to 4
            // s, at Speed times moveFactor units per second.
            transform.position += (md.moveVector) * (Speed * md.moveFactor) * Time.deltaTime;
        }
        else if(status == "Spawn")
        {
            // Each frame this closes a 0.5*deltaTime share of the remaining gap, so the approach
            // slows as it nears Target and switches to "Move" once within 0.1 units.
            transform.position = Vector3.Lerp(transform.position, Target, 0.5f * Time.deltaTime);
            if(Vector3.Distance(transform.position, Target) < 0.1f)
            {
                status = "Move";
            }
        }

        if(flap.CheckStatus())
        {
            gameObject.GetComponent<AudioSource>().clip = clips[1];
            gameObject.GetComponent<AudioSource>().Play();
            flap.Start(0.7f);
        }
        if(atk.CheckStatus())
        {
            if (AttackObj!=null&&AttackObj.Length>0)
            {
                // The integer overload of Random.Range excludes its upper bound, so rnd is always
                // a valid index.
                int rnd = Random.Range(0, AttackObj.Length);
                GameObject attack = AttackObj[rnd];
                // shots is reset to 4 on every roam tick, so at most four fireballs go out per 4 s
                // window, about 0.66 s of firing at 0.22 s spacing.
                if(shots>0)
                {
                    ShootFireBall(attack);
                    shots--;
                }
            }
            // The attack timer restarts even when no shot was fired, so firing resumes as soon as
            // the budget is refilled.
            atk.Start(0.22f);
        }
        if (tmk.CheckStatus())
        {
            shots = 4;
            if (status == "Die")
            {
                // A "Die" status takes effect only on the next roam tick, so removal can lag by up
                // to 4 s plus this 0.2 s delay.
                Destroy(gameObject, 0.2f);
            }
            if (status != "Spawn")
            {
                // Beyond 16 units from Leash the dragon heads straight back. Otherwise it picks a
                // point up to 10 units sideways and 2 up or down from where it is.
                if (Vector3.Distance(transform.position, Leash) > 16)
                {
                    Target = Leash;
                    md = cmove.MouseAngle(Target, transform.position);
                    Flip(Target);
                }
                else
                {
                    Target = transform.position + new Vector3(Random.Range(-10f, 10f), Random.Range(-2f, 2f), 0);
                    md = cmove.MouseAngle(Target, transform.position);
                    Flip(Target);
                }
            }
            tmk.Start(4);
        }
    }

    public void ShootFireBall(GameObject fireBall)
    {
        if (spr.flipX)
        {
            face2.gameObject.GetComponent<AudioSource>().Play();
            // The spawn point sits 0.001 further along -z than the mouth, and trg is the direction
            // from the mouth to the player.
            GameObject shot = Instantiate(fireBall, face2.position + new Vector3(0, 0, -0.001f), fireBall.transform.rotation);
            shot.GetComponent<shotArrow>().trg = cmove.MouseAngle(player.position, face2.position).moveVector;
        }
        else
        {
            face.gameObject.GetComponent<AudioSource>().Play();
            GameObject shot = Instantiate(fireBall, face.position + new Vector3(0, 0, -0.001f), fireBall.transform.rotation);
            shot.GetComponent<shotArrow>().trg = cmove.MouseAngle(player.position, face.position).moveVector;
        }
    }    

	
}
