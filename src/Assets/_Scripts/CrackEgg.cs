/*
 * Plays an egg crack once Crack is called: a sound, then one crack sprite every 0.15 s. In the
 * tick that assigns the last sprite, a dragon spawns 1.5 units nearer on z and the egg's parent is
 * destroyed.
 */
using UnityEngine;

public class CrackEgg : MonoBehaviour {

	public Sprite[] Cracks;

	private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
	private SpriteRenderer spr;
	private int i;
	private bool start;
	public GameObject dragon;

	void Start () {
		spr = gameObject.GetComponent<SpriteRenderer>();
	}

	void Update () {
		if(tmk.CheckStatus())
        {
			spr.sprite = Cracks[i++];
			if (i >= Cracks.Length)
			{
				Instantiate(dragon, transform.position + new Vector3(0, 0, -1.5f), transform.transform.rotation);
				Destroy(gameObject.transform.parent.gameObject);
			}
			else
			{
				tmk.Start(0.15f);
			}
		}
	}

	public void Crack()
    {
		if(!start)
        {
			gameObject.GetComponent<AudioSource>().Play();
			start = true;
			tmk.Start(0.1f);
		}
    }
}
