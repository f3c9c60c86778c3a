using UnityEngine;

public class randomRotate : MonoBehaviour
{
    public float Time = 0.3f;
    private CustomText.TimeKeeper tm;
    // Start is called before the first frame update
    void Start()
    {
        tm = new CustomText.TimeKeeper();
        tm.Start(Time);
    }

    // Update is called once per frame
    void Update()
    {
        if (tm.CheckStatus())
        {
            // Rotate adds these angles, so the current x and y angles are applied again along with
            // a random 20 to 180 degree turn about z.
            this.gameObject.transform.Rotate(new Vector3(this.gameObject.transform.rotation.eulerAngles.x,
                this.gameObject.transform.rotation.eulerAngles.y, Random.Range(20f, 180f)));
            tm.Start(Time);
        }
    }
}
