/*
 * Moves a projectile each physics step and resolves its hits. A player hit deals 50 damage through
 * the shotHit found at Start, a hit on an untagged object destroys that object unless Owner is
 * "pirate", and any other contact is ignored from then on. With rdm set, the shot flies in a fixed
 * random direction while spinning, instead of along its own up axis.
 */
using UnityEngine;

public class shotForward : MonoBehaviour
{
    public float speed = 0.0005f;
    public string Owner = "pirate";
    public bool rdm = false;
    Vector3 direct;
    Vector3 spin;
    CustomText.TimeKeeper tk = new CustomText.TimeKeeper();
    public GameObject snd;
    public GameObject Explosion;
    shotHit shoth;

    // Use this for initialization
    void Start()
    {
        shoth = FindObjectOfType<shotHit>();
        if (rdm)
        {
            // Integer Random.Range excludes the upper bound, so spin is -1, 0 or 1 degrees about z
            // per physics step.
            spin = new Vector3(0, 0, Random.Range(-1, 2));
            float x1 = Random.Range(-1f, 1f);
            float y1 = Random.Range(-1f, 1f);
            direct = new Vector3(x1, y1, 0);
            direct = direct.normalized;
        }
    }


    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.transform.tag == "Player")
        {
            if (!rdm)
            {
                Instantiate(snd, transform.position, transform.rotation);
            }
            shoth.DealDamage(50);
            if (Explosion != null)
            {
                Instantiate(Explosion, transform.position, transform.rotation);
            }
            Destroy(gameObject);

        } else if (coll.gameObject.transform.tag == "Untagged" && Owner != "pirate")
        {
            if (!rdm)
            {
                Instantiate(snd, transform.position, transform.rotation);
            }
            Destroy(coll.gameObject);
            if (Explosion != null)
            {
                Instantiate(Explosion, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }else
        {
            // Ignoring this collider pair lets the shot pass through the object instead of
            // stopping on it again.
            Physics2D.IgnoreCollision(coll.collider, gameObject.GetComponent<Collider2D>(), true);
        }

        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (rdm)
        {
            transform.position += direct * speed * Time.deltaTime;
        }
        else
        {
            transform.position += transform.up * speed * Time.deltaTime;
        }

        if (tk.CheckStatus())
        {
            Destroy(gameObject);
        }
        if (rdm)
        {
            transform.Rotate(spin);
        }
        
    }
}
