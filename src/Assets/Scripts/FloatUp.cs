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
        transparent += Fade * 60 * Time.deltaTime;
        if (Fade != 0)
        {
            SpriteRenderer[] rend = gameObject.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer r in rend)
            {
               float z = r.color.a - transparent;
                if (r.color.a > 1)
                {
                    z = r.color.a - transparent*255;
                }
                if(z <0 )
                {
                    z = 0;
                }
                Color newC = new Color(r.color.r, r.color.g, r.color.b, z);
                r.color = newC;                
            }
        }
        if (tmk.CheckStatus())
        {
            Destroy(gameObject, 1f);
        }
    }
}
