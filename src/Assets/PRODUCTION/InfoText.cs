/*
 * A text panel with a fading background. SetText writes and redraws the CustomText and turns the
 * 'ifBackground' sprite a semi-transparent grey. Each frame, Update lerps that colour toward clear
 * and blanks the text once alpha drops below 0.15, so a message stays up only briefly after the
 * last SetText.
 */
using UnityEngine;

public class InfoText : MonoBehaviour
{
    SpriteRenderer spr;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<CustomText>().Text = "";
        gameObject.GetComponent<CustomText>().Reset();
        spr = GameObject.Find("ifBackground").GetComponent<SpriteRenderer>();
        spr.color = Color.clear;
    }
    
    public void SetText(string text)
    {
       gameObject.GetComponent<CustomText>().Text = text;
       gameObject.GetComponent<CustomText>().Reset();
       spr.color = new Color(0.6f, 0.6f, 0.6f, 0.6f);
    }

    // Update is called once per frame
    void Update()
    {
        if(spr == null)
        {
            spr = GameObject.Find("ifBackground").GetComponent<SpriteRenderer>();
        }
        // Lerping by deltaTime shrinks alpha by about that fraction each frame; going from 0.6 to
        // below 0.15 takes about 1.4 s at a steady frame rate.
        spr.color = Color.Lerp(spr.color, Color.clear, Time.deltaTime);
        if(spr.color.a < 0.15f)
        {
            gameObject.GetComponent<CustomText>().Text = "";
            gameObject.GetComponent<CustomText>().Reset();
        }
    }
}
