/*
 * Fires a Bolt prefab 1.8 units to the right of this object, rotated to match the object named
 * Rotate, on a left click or while FireLaser is held. timeKeeper limits shots to one per 0.3
 * seconds. The sprite becomes alt when LoadSpecific's loadStars is set.
 */
using UnityEngine;

public class triggerHit : MonoBehaviour
{
	private CustomText.TimeKeeper timeKeeper=new CustomText.TimeKeeper();
    public Sprite alt;
    public GameObject Bolt;
    // Start is called before the first frame update
    void Start()
    {
        // The tiny first delay makes the first shot available almost immediately.
        timeKeeper.Start(0.01f);
        LoadSpecific l = FindObjectOfType<LoadSpecific>();
        if (l != null)
        {
            if (l.loadStars)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = alt;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A mouse click counts only on the frame it is pressed, while FireLaser counts every frame
        // it is held. Holding FireLaser therefore fires once each cooldown.
        if (Input.GetMouseButtonDown(0) || Input.GetButton("FireLaser"))
        {
            if (timeKeeper.CheckStatus())
            {
                GameObject node = Instantiate(Bolt, transform.position + new Vector3(1.8f, 0f, 0), GameObject.Find("Rotate").transform.rotation);
                // Every bolt is given a speed of 8, overriding its prefab value.
                node.GetComponent<shotForward>().speed = 8f;
                gameObject.GetComponent<AudioSource>().Play();
                timeKeeper.Start(0.3f);
            }
        }
    }
}
