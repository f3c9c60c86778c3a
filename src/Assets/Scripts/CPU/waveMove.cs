/*
 * Animates one wave sprite. It turns once to face orient, fades in to about 0.15 alpha, then fades
 * out while drifting along its local right axis, reversing once faint, and finally removes itself.
 * StartIT must set orient before the first Update, which reads it for the one-time rotation.
 */
using UnityEngine;

public class waveMove : MonoBehaviour
{
    /// <summary>
    /// True while fading in; it switches off once and never back.
    /// </summary>
    private bool goup = true;
    private float colorSpd = 0.0008f;
    public GameObject Wave;
    public Vector2 orient;

    private Color c = new Color(1, 1, 1, 1);
    private Color c3 = new Color(0, 0, 0, 0);
    private bool startt;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();

    private int frames;
    // Start is called before the first frame update
    void Start()
    {

      

    }

    // Update is called once per frame
    void Update()
    {
        // The first Update sets the rotation, and the third (frames == 2) resets alpha to 0.02 and
        // sets startt; the counter keeps rising, so each block runs once.
        if(frames < 1) {

            frames++;
            Vector2 change = orient - new Vector2(this.transform.position.x, this.transform.position.y);
            change.Normalize();
            //angle between your position and change vector
            float angle = (Mathf.Atan2(change.y, change.x) * Mathf.Rad2Deg);
            //adjust your transform to that angle
            transform.localRotation = Quaternion.Euler(new Vector3(20, 0, angle));
           
        } else if(frames++ == 2) {

            Color c2 = this.gameObject.GetComponent<SpriteRenderer>().color;
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(c2.r, c2.g, c2.b, 0.02f);
            startt = true;
        }

        // c and c3 are reset every frame, so c.a stays 1 while fading in and only shows the real
        // alpha during the fade-out.
        c3 = new Color(0, 0, 0, 0);
        c = new Color(1, 1, 1, 1);

        if (goup)
        {
            c3 = this.gameObject.GetComponent<SpriteRenderer>().color;
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(c3.r, c3.g, c3.b, c3.a + colorSpd);
            // Rising from 0.02 at 0.0008 per frame takes about 165 frames to pass 0.15; the
            // fade-out runs at twice that rate.
            if (c3.a > 0.15f)
            {
                goup = false;
            }
            
        } else
        {
            c = this.gameObject.GetComponent<SpriteRenderer>().color;
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, c.a - colorSpd * 2);
        }

        // Reverses direction once alpha falls under 0.07, about 50 frames into the fade-out.
        if (!goup && c.a < 0.07f)
        {
            this.transform.position -= this.transform.right * Time.deltaTime;
        }
        else
        {
            this.transform.position += this.transform.right * Time.deltaTime;
        }
        if (c.a < 0.01f && startt && !goup)
        {
            Destroy(this.gameObject, 0.1f);
        }


    }


    /// <summary>
    /// Returns the angle between pos and target taken as vectors from the origin.
    /// </summary>
    private float AngleTo(Vector3 pos, Vector3 target) {
        Vector2 changeVector = Vector2.zero;
        if (target.x > pos.x)
            changeVector = (target) - (pos);
        else
            changeVector = (pos) - (target);

        return Vector2.Angle(pos, target);
    }
    public void StartIT(Vector2 s) {
        orient = s;

    }
}
