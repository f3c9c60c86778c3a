/*
 * Holds the player's health, shows it on a heart gauge, and flashes full-screen overlays on damage
 * or light. DealDamage and Heal change hp and call up, which moves the gauge and loads the "died"
 * scene at zero or less; Update also calls up every half second. The damage and light overlays
 * share one 0.2-second timer, and OnGUI clears both flags when it reports done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class shotHit : MonoBehaviour
{
    public AudioClip dmgAudio;
    public float hp = 100;
    public float maxhp = 180;
    private float btm = 2.1f;
    public Texture2D aTexture;
    public Texture2D txLight;
    public GameObject DamageText;
    bool showdmg;
    bool showlight;
    CustomText.TimeKeeper tm = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    Consume consume;
    Transform loc;
    public heartLevel heart;

    // Use this for initialization
    void Start()
    {
        loc = GameObject.Find("Head").transform;
        if (heart == null)
        {
            heart = gameObject.GetComponentInChildren<heartLevel>();
        }
        consume = FindObjectOfType<Consume>();
        tm.Start(0.5f);
        up();
    }


    // Update is called once per frame
    void Update()
    {
        if (tm.CheckStatus())
        {
            up();
            tm.Start(0.5f);
        }
    }


    public void DestroyObject()
    {
        new died().DestroyDont();
        PlanetSelect pls = FindObjectOfType<PlanetSelect>();
        if (pls != null)
        {
            Destroy(pls.gameObject);
        }
        SceneManager.LoadScene("died");
    }

    public void DealDamage(float damage, bool soundLight = true)
    {
        if (loc == null)
        {
            loc = GameObject.Find("Head").transform;
        }
        if (consume != null)
        {
            if (consume.Chaos > 0)
            {
                // While Chaos is above zero, each hit loses 5 points: a 50 hit becomes 45 and a 5
                // hit becomes 0. The eye only opens if more than 5 remains.
                damage -= 5;
            }
            if (damage > 5)
            {
                consume.EyeOpen();
            }
        }
        
        if (DamageText != null)
        {
            GameObject dt = Instantiate(DamageText, loc.position + new Vector3(0, 0, -0.4f), loc.rotation);
            // The text shows the reduced value, which can be zero or negative.
            dt.GetComponent<CustomText>().Text = damage.ToString();
            dt.GetComponent<CustomText>().Reset();
        }
        // Only positive damage lowers hp or starts the flash.
        if (damage>0)
        {
            if (soundLight)
            {
                GameObject.Find("SoundFX").GetComponent<AudioSource>().clip = dmgAudio;
                GameObject.Find("SoundFX").GetComponent<AudioSource>().Play();
                showdmg = true;
            }
            hp -= damage;
            up();
            tmk.Start(0.2f);
        }
        

    }

    public void LightUp()
    {

        showlight = true;

        tmk.Start(0.2f);
    }

    void OnGUI()
    {
        if (tmk.CheckStatus())
        {
            showdmg = false;
            showlight = false;
        }
        if (showdmg)
        {
            GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), aTexture, ScaleMode.StretchToFill, true);
        }

        if (showlight)
        {
            GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), txLight, ScaleMode.StretchToFill, true);

        }
    }

    public bool up()
    {
        // The gauge runs linearly from -2.5 at hp 0 to -0.4 at maxhp. With hp 100 and maxhp 180 it
        // is -0.4 - 2.1 + 2.1 × 0.556 ≈ -1.33.
        heart.Ycord = (-0.4f + (-btm + (btm * (hp / maxhp))));
        if (hp <= 0)
        {
            DestroyObject();
            return false;
        }
        return true;
    }

    public void Heal(float h)
    {
        // Healing is clamped so hp never exceeds maxhp, and up then refreshes the gauge.
        if ((hp+h)<maxhp)
        {
            hp += h;
        }else
        {
            hp = maxhp;
        }
        up();
    }
}
