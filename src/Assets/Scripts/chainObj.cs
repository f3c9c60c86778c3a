using UnityEngine;

public class chainObj : MonoBehaviour
{
    public Vector3 Location;
    public GameObject Obj;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public float time = 3f;
    // Start is called before the first frame update
    void Start()
    {
        // Obj must be set before Start. Places this just in front of the held object.
        transform.position = Obj.transform.position + new Vector3(0, 0, -0.05f);
        tmk.Start(time);
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            Destroy(gameObject);
        }
        if (Obj != null)
        {
            // Holds Obj at Location every frame until the timer ends.
            Obj.transform.position = Location;
        }
    }
}
