/*
 * Plays the factory scene effects from Update, driven by flags that the public methods set. While
 * start is set, the sprite mask steps through sprites and then brings a border forward. The slide
 * flags move this object toward a target point and, on arrival, retext and show the "Display"
 * CustomText and the option buttons. The methods are called in story order: Begin_2, SecondScene,
 * CloseScene, Slide, SlideEdge.
 */
using UnityEngine;


public class factoryStart : MonoBehaviour
{
    public SpriteMask sm;
    public Sprite[] sprites;
    public GameObject border;
    public GameObject border2;
    public GameObject NewCameraPoint;
    public GameObject NewCameraPoint1;
    public GameObject Settings;
    public Vector3 SetMove1;
    public AudioSource ads;
    public AudioSource ac_belt;
    public AudioSource as_zap;
    public AudioSource as_splash;
    public AudioSource as_ocean;

    /// <summary>
    /// Frames counted since the last mask change; the count depends on frame rate, not time.
    /// </summary>
    private int time = 0;
    private int index = 0;
    private bool start = false;
    private bool SlideCamera = false;
    private bool SlideCamera2 = false;
    /// <summary>
    /// Selects which border is brought forward when the animation ends: border2 after SecondScene,
    /// border before.
    /// </summary>
    private bool second = false;
    
    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            time++;
            // A new mask sprite every sixth frame: time must climb past 5 before index moves on.
            if (time > 5 && index < sprites.Length)
            {
                sm.sprite = sprites[index++];
                time = 0;
            }
            else if (index >= sprites.Length)
            {
                if(second)
                {
                    border2.transform.position = new Vector3(border2.transform.position.x, border2.transform.position.y, -3);                   
                }
                else
                {
                    border.transform.position = new Vector3(border.transform.position.x, border.transform.position.y, -3);
                }                 
            }
        }

        if (SlideCamera)
        {
            // Vector3.Slerp treats both positions as vectors from the world origin, so the path
            // curves; each frame covers a fraction 1.5 * deltaTime of the remaining way, about
            // 2.5% at 60 frames per second, which never quite arrives.
            gameObject.transform.position = Vector3.Slerp(gameObject.transform.position, NewCameraPoint.transform.position, 1.5f * Time.deltaTime);

            // The options are kept at z 4.1 on every frame of the slide.
            GameObject ch = GameObject.Find("optionTwoButton");
            ch.transform.position = new Vector3(ch.transform.position.x, ch.transform.position.y, 4.1f);

            GameObject d = GameObject.Find("TextDisplay");
            d.transform.position = new Vector3(d.transform.position.x, d.transform.position.y, 4.1f);

            // The 0.2 threshold ends the slide, since the approach never quite reaches the point.
            if (Vector3.Distance(gameObject.transform.position, NewCameraPoint.transform.position) < .2f)
            {
                Settings.transform.position = SetMove1;
                GameObject d2 = GameObject.Find("Display");
                d2.transform.position = new Vector3(d2.transform.position.x, d2.transform.position.y, -4.1f);

                CustomText t1 = d2.GetComponentInChildren<CustomText>();
                t1.Text = "You are floating in|saltwater... this is|not good for a robot!";
                // Reset clears the old glyphs; the SetScale after it still applies, because
                // drawing resumes only in the next Update.
                t1.Reset(false);
                t1.SetScale(.8f);


                CustomText t2 = GameObject.Find("optionTwoButton").GetComponentInChildren<CustomText>();
                t2.Text = "Drown";
                t2.Reset(false);


                CustomText t3 = GameObject.Find("TextDisplay").GetComponentInChildren<CustomText>();
                t3.Text = "Use Ship";
                t3.Reset(false);
                // Clearing the flag makes the arrival steps run a single time.
                SlideCamera = false;
            }
        }
        if (SlideCamera2)
        {
            gameObject.transform.position = Vector3.Slerp(gameObject.transform.position, NewCameraPoint1.transform.position, 1.5f * Time.deltaTime);
            if (Vector3.Distance(gameObject.transform.position, NewCameraPoint1.transform.position) < .2f)
            {
                Settings.transform.position = SetMove1;
                GameObject d2 = GameObject.Find("Display");
                d2.transform.position = new Vector3(d2.transform.position.x, d2.transform.position.y, -4.1f);
                CustomText t1 = d2.GetComponentInChildren<CustomText>();
                // Redraws the text that FactoryScene set without a reset; with scName "ship9", the
                // end of the pass shows TextDisplay with "Continue...".
                t1.Reset();
                t1.scName = "ship9";
                SlideCamera2 = false;
            }
        }
    }

    /// <summary>
    /// Shows the first sprite at once and starts the frame-counted steps from index 1; sprites must
    /// not be empty.
    /// </summary>
    public void Begin_2()
    {
        sm.sprite = sprites[index++];
        start = true;
        ads.Play();
        ac_belt.Play();

    }
    /// <summary>
    /// Restarts the animation from index 0 for the zap sequence, moves CutOut and the first border
    /// out of the way and switches the sounds.
    /// </summary>
    public void SecondScene()
    {
        start = false;
        sm.sprite = sprites[0];
        GameObject.Find("CutOut").transform.position = new Vector3(10, 10, 10);
        GameObject d = GameObject.Find("Zap");
        d.transform.position = new Vector3(d.transform.position.x, d.transform.position.y, -3);
        border.transform.position = new Vector3(border.transform.position.x, border.transform.position.y, 55);
        index = 0;
        time = 0;
        second = true;
        ads.Stop();
        ac_belt.Stop();
        as_zap.Play();

        start = true;
    }

    /// <summary>
    /// Stops the animation and sends Zap and both borders back; border2 takes the first border's
    /// new x and y.
    /// </summary>
    public void CloseScene()
    {
        start = false;
        sm.sprite = sprites[0];
        GameObject d = GameObject.Find("Zap");
        d.transform.position = new Vector3(d.transform.position.x, d.transform.position.y, 6);
        border.transform.position = new Vector3(60, border.transform.position.y, 9);
        border2.transform.position = new Vector3(border.transform.position.x, border.transform.position.y, 9);
        as_zap.Stop();

    }

    public void Slide()
    {
        SlideCamera = true;
    }
    public void SlideEdge()
    {
        SlideCamera2 = true;
    }

}
