/*
 * A hazard that switches between a quiet phase and a burning phase on a random timer. While
 * burning, it eases toward red, plays its sound once, spawns a flame every frame and damages the
 * player's shotHit target whenever Body is within 1 unit. Once the red channel passes 0.95 it
 * starts a 5–12 second wait. During the wait it fades toward black and clears its flags.
 */
using UnityEngine;

public class CracksWithFire : MonoBehaviour
{
    public GameObject Flame;
    SpriteRenderer spr;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    bool hit;
    bool played;
    // Start is called before the first frame update
    void Start()
    {
        spr = gameObject.GetComponent<SpriteRenderer>();
        // The first burn starts after 2 to 5 seconds.
        tmk.Start(Random.Range(2f, 5f));
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            if (!played)
            {
                // The played flag makes the sound start only on the first frame of each burning
                // phase.
                gameObject.GetComponent<AudioSource>().Play();
            }
            played = true;
            // Each frame the color moves a fraction of the remaining gap toward red, so it
            // approaches red gradually.
            spr.color = Color.Lerp(spr.color, Color.red, 2f * Time.deltaTime);
            GameObject go = Instantiate<GameObject>(Flame, transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), -0.3f), Flame.transform.rotation);
            go.GetComponent<FloatUp>().speed = Random.Range(3, 5);

            if (Vector3.Distance(GameObject.Find("Body").transform.position, transform.position) < 1f)
            {
                // The first damage call in a burning phase passes true and later calls pass false;
                // hit is cleared again during the quiet phase.
                if (!hit)
                {
                    FindObjectOfType<shotHit>().DealDamage(6, true);
                    hit = true;
                }
                else
                {
                    FindObjectOfType<shotHit>().DealDamage(6, false);
                }
            }
            // Once the sprite is nearly fully red, the timer restarts with a longer wait.
            if (spr.color.r > 0.95f)
            {
                tmk.Start(Random.Range(5f, 12f));
            }
        }
        else
        {
            if (hit)
            {
                hit = false;
            }
            if (played)
            {
                played = false;
            }
            // Fading toward black stops once red drops to 0.05.
            if (spr.color.r > 0.05f)
            {
                spr.color = Color.Lerp(spr.color, Color.black, 2f * Time.deltaTime);
            }
        }
    }
}
