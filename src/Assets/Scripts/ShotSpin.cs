/*
 * A spinning projectile that moves along trg each physics step. It casts a ray along its forward
 * axis, starting 6 units toward negative z and reaching up to 30 units. If the ray hits an object
 * whose tag is in hitsTag, it deals damage, can pin the target in place with a chain object, plays
 * a sound and destroys itself. It also destroys itself after 5 seconds. MouseAngle turns two
 * points into a heading in degrees.
 */
using UnityEngine;

public class ShotSpin : MonoBehaviour
{
    public float Damage;
    public string[] hitsTag;
    public AudioClip deal;
    public Vector3 trg;
    public bool Chain;
    public GameObject DestroyObj;
    public float speed = 7.5f;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    void Start()
    {
        tmk.Start(5f);
    }

    void FixedUpdate()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position + new Vector3(0, 0, -6f), transform.forward, out hit, 30f))
        {
            // Destroy only takes effect after the current update, so the loop and the movement
            // below still run this step; a tag listed twice in hitsTag would deal damage twice.
            foreach (string s in hitsTag)
            {
                if (hit.transform.tag == s)
                {
                    UnitHealth uh = hit.transform.gameObject.GetComponent<UnitHealth>();
                    if (uh != null)
                    {
                        uh.DealDamage(Damage);
                    }
                    if (Chain)
                    {
                        // The chain object is given the target's current position and 3 seconds,
                        // so it holds the target at that spot.
                        chainObj ch = Instantiate<GameObject>(DestroyObj, transform.position, DestroyObj.transform.rotation).GetComponent<chainObj>();
                        ch.Location = hit.transform.position;
                        ch.Obj = hit.transform.gameObject;
                        ch.time = 3f;
                    }
                    Dealit();
                    Destroy(gameObject);
                }
            }
        }
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With trg of length 1 and speed
        // 7.5, the shot moves 7.5 units per second and spins 750 degrees per second.
        transform.position += trg * Time.deltaTime * speed;
        transform.Rotate(0, 0, speed * 100 * Time.deltaTime, Space.Self);
        if (tmk.CheckStatus())
        {
            Destroy(gameObject);
        }
    }
    public void Dealit()
    {
        if (deal != null)
        {
            GameObject.Find("SoundFX").GetComponent<AudioSource>().clip = deal;
            GameObject.Find("SoundFX").GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Atan2(x, y) measures the angle from +y, and the result is turned into 0–360 degrees
    /// counterclockwise. An offset of (1, 0) gives 90, which becomes 270; an offset of (-1, 0)
    /// gives -90, which becomes 90.
    /// </summary>
    public float MouseAngle(Vector3 plyer, Vector3 arrow)
    {
        float ang = 0;
        Vector2 offset = new Vector2(plyer.x, plyer.y) - new Vector2(arrow.x, arrow.y);
        ang = Mathf.Atan2(offset.x, offset.y);
        float aCalc = ang * Mathf.Rad2Deg;
        if (aCalc > 0)
        {
            ang = 360 - aCalc;
        }
        else
        {
            ang = aCalc * -1;
        }
        return ang;
    }
}
