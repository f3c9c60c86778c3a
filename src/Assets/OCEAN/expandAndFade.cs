using static CustomText;
using UnityEngine;

public class expandAndFade : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The scale eases toward 0.04 at a rate of deltaTime per frame.
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.04f, 0.04f, 1.0f), Time.deltaTime * 1.0f);
        Color imgColor = gameObject.GetComponent<SpriteRenderer>().color;
        // Alpha drops 0.003 per sixtieth of a second, which is 0.18 a second. From full alpha it
        // fades in about 5.6 s.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(imgColor.r, imgColor.g, imgColor.b, imgColor.a-0.003f*(60.0f*Time.deltaTime));
        // This checks the alpha read before this frame's change. Below 0.01 the object is removed
        // 0.1 s later.
        if (imgColor.a < 0.01f)
        {
            Destroy(gameObject, 0.1f);
        }
    }
}
