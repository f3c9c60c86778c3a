/*
 * Fires a Shot prefab from the "from" object's position on a timer, first after 1 to 3 seconds and
 * then every interval, and plays this object's AudioSource with each shot.
 */
using UnityEngine;

public class ShotInterval : MonoBehaviour
{
    public GameObject Shot;
    public GameObject Target;
    public GameObject from;
    public float interval = 0.5f;
    CustomText.TimeKeeper timeKeeper = new CustomText.TimeKeeper();
    // Use this for initialization
    void Start()
    {
        timeKeeper.Start(Random.Range(1f, 3));

    }

    // Update is called once per frame
    void Update()
    {
        if (timeKeeper.CheckStatus())
        {
            Instantiate(Shot, from.transform.position, transform.rotation);
            timeKeeper.Start(interval);
            gameObject.GetComponent<AudioSource>().Play();
        }
        if (Target != null)
        {
            // Lerping toward a point 10 units left with t = 0.1 × deltaTime moves the object left
            // by 1 unit per second.
            transform.position = Vector3.Lerp(transform.position, transform.position + new Vector3(-10f, 0f, 0f), 0.1f * Time.deltaTime);
        }
    }

    float AngleTo(Vector3 pos, Vector3 target)
    {
        return Vector2.Angle(pos, target);
    }





}
