/*
 * Runs a day clock that moves Time back and forth between 0 and DayLength in steps of incr each
 * time tk fires. It eases the Directional light toward one of three dayColors by phase and
 * direction, and the Player light follows the sun's red channel. Each time tkSp fires it re-checks
 * whether more than 12 ChaosCreature objects exist and sets spawn to match. incr starts at -1,
 * meaning unset.
 */
using UnityEngine;


public class timeOfDay : MonoBehaviour
{

    void Start()
    {
        if (FindObjectsOfType(typeof(ChaosCreature)).Length > 12)
        {
            spawn = false;
        }
        PlanetSelect planetSelect = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;

        if (planetSelect != null)
        {
            GenPlanet.planet planet = planetSelect.ChosenPlanet;
            // The step becomes 20 divided by the planet's day, so a day of 10 gives 2; a value
            // other than -1 set before Start is kept.
            if (incr == -1f)
            {
                incr = 20f / System.Convert.ToInt32(planet.day);
            }
        }
        // Snaps the light once at start. Above 40% of DayLength gives dayColors[1], at or below
        // 20% gives dayColors[0], and otherwise dayColors[2]. The defaults Time 1 and DayLength 10
        // give dayColors[0].
        if (Time > 0.4f * DayLength)
        {
            Directional.color = dayColors[1];
        }
        else if (Time <= 0.2f * DayLength)
        {
            Directional.color = dayColors[0];
        }
        else
        {
            Directional.color = dayColors[2];
        }
        tk.Start(Rate);
        tkSp.Start(20f);
    }

    public void SetToPlanet()
    {
        PlanetSelect planetSelect = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;

        if (planetSelect != null)
        {
            GenPlanet.planet planet = planetSelect.ChosenPlanet;
            // Unlike Start, this overwrites incr unconditionally and restarts Time at 2.99.
            incr = 20f / System.Convert.ToInt32(planet.day);
            Time = 2.99f;
        }
    }

    /// <summary>
    /// Each call moves the light 0.1% of the remaining way; at the default 0.02 s fixed step, the
    /// gap halves in about 14 s. While Time falls the middle band targets dayColors[2], and while
    /// it rises it targets dayColors[1].
    /// </summary>
    public void CheckLight()
    {
        if (incr < 0)
        {
            if (Time > 0.3f * DayLength && Time < 0.7f * DayLength)
            {
                Directional.color = Color.Lerp(Directional.color, dayColors[2], .001f);
            }
            else if (Time <= 0.3f * DayLength)
            {
                Directional.color = Color.Lerp(Directional.color, dayColors[0], .001f);
            }
            else
            {
                Directional.color = Color.Lerp(Directional.color, dayColors[1], .001f);
            }

        } else
        {
            if (Time > 0.3f * DayLength && Time < 0.7f * DayLength)
            {
                Directional.color = Color.Lerp(Directional.color, dayColors[1], .001f);
            }
            else if (Time <= 0.3f * DayLength)
            {
                Directional.color = Color.Lerp(Directional.color, dayColors[0], .001f);
            }
            else
            {
                Directional.color = Color.Lerp(Directional.color, dayColors[1], .001f);
            }
        }
        
    }

    void FixedUpdate()
    {
        if (tk.CheckStatus())
        {
            tk.Start(Rate);
            Time += incr;

            // Reverses direction at each end, then clamps. With DayLength 10, incr 2 and Time 9,
            // the step gives 11, incr turns to -2, Time is clamped to 10, and the next step gives
            // 8.
            if (Time >= DayLength)
            {
                if (incr > 0)
                {
                    incr = -incr;
                }
            } else if (Time <= 0 && incr < 0)
            {
                incr = -incr;
            }
            if (Time > DayLength)
            {
                Time = DayLength;
            }
            if (Time < 0)
            {
                Time = 0;
            }
        }

        if (tkSp.CheckStatus())
        {
            if (FindObjectsOfType(typeof(ChaosCreature)).Length > 12)
            {
                spawn = false;
            }
            else
            {
                spawn = true;
            }
            tkSp.Start(20);
        }

        CheckLight();

        if (Player != null)
        {
            // The player light is a grey matching the sun's red channel plus 0.1, capped at 1.
            float brightness = Directional.color.r + 0.1f;
            if (brightness > 1f)
            {
                brightness = 1f;
            }
            Player.color = new Color(brightness, brightness, brightness);
        }
    }
    public Light Directional;
    public Light Player;
    public float Time = 1f;
    public float Rate = 1f;
    public bool spawn = true;
    public float DayLength = 10f;
    public float incr = -1f;
    public Color[] dayColors;
    /// <summary>
    /// tk paces the clock steps at Rate; tkSp paces the spawn checks, restarted with 20 each time.
    /// </summary>
    CustomText.TimeKeeper tk = new CustomText.TimeKeeper();
    CustomText.TimeKeeper tkSp = new CustomText.TimeKeeper();
}
