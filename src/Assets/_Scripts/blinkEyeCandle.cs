/*
 * Animates an eye blink. BeginBlink makes the sprite visible and starts the frame timer, and each
 * tick shows the next frame. After the last frame the eye pauses 1.2 to 12.5 s and triggers the
 * tear component.
 */
using UnityEngine;

public class blinkEyeCandle : MonoBehaviour {

	CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	int i;
	public Sprite[] frames;
	public Sprite Default;

	void Start()
    {
		
	}

	public void BeginBlink()
    {
		GetComponent<SpriteRenderer>().color = Color.white;
		tmk.Start(0.1f);
    }

	public void CloseEye()
    {
		tmk.Stop();
		GetComponent<SpriteRenderer>().sprite = frames[0];
    }

	public void Blink()
    {
		GetComponent<SpriteRenderer>().sprite = frames[i];
		i++;
		if (i == frames.Length)
		{
			i = 0;
			tmk.Stop();
			tmk.Start(UnityEngine.Random.Range(1.2f,12.5f));
			GetComponent<tear>().triggerDrop();
		}
    }

	void Update () {
		if(tmk.CheckStatus())
        {
			// Restarted before Blink, so the random pause that Blink sets after the last frame
			// replaces this 0.15 s interval.
			tmk.Start(0.15f);
			Blink();
        }
	}
}
