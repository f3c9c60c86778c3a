using UnityEngine;

public class waveScript : MonoBehaviour
{
    public GameObject wave;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    private Vector3 s1;
    private Vector3 e1;

    // Use this for initialization
    void Start()
    {
        begin(transform.position, transform.position);
    }

    public void begin(Vector3 s, Vector3 e)
    {
        tmk.Start(2.1f);
        s1 = s;
        e1 = e;
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            Instantiate(wave, transform.position, transform.rotation);
            tmk.Start(2.1f);
        }
    }
}
