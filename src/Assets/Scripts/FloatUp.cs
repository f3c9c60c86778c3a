/*
 * Moves this object up at speed units per second and fades every child SpriteRenderer, then
 * destroys the object a second after its 10-second timer elapses. Alpha above 1 is treated as a
 * 0–255 value and reduced 255 times faster.
 */
using UnityEngine;


public class FloatUp : MonoBehaviour
{

    public float speed = 1;
    public float Fade;

    Color c = Color.white;
    float transparent;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();

    private void Start()
    {
        tmk.Start(10f);
    }

    private void Update()
    {
        transform.position += new Vector3(0, speed, 0) * Time.deltaTime;
        // The amount removed grows each frame and is taken off the current alpha again, so the
        // fade speeds up; alpha is clamped at 0.
        transparent += Fade * 60 * Time.deltaTime;
        if (Fade != 0)
        {
            SpriteRenderer[] renderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer r in renderers)
            {
               float alpha = r.color.a - transparent;
                if (r.color.a > 1)
                {
                    alpha = r.color.a - transparent*255;
                }
                if(alpha <0 )
                {
                    alpha = 0;
                }
                r.color = new Color(r.color.r, r.color.g, r.color.b, alpha);
            }
        }
        if (tmk.CheckStatus())
        {
            Destroy(gameObject, 1f);
        }
    }
}
