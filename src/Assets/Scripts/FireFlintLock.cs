/*
 * Fires a flintlock shot on request and then animates a reload. Fire spawns a flash and a
 * projectile aimed at the target, then blocks further shots. Update allows firing again once the
 * reload timer of time seconds expires. Until then it eases the first child's z tilt back from -55
 * toward the rest angle of 14.5 degrees.
 */
using UnityEngine;

public class FireFlintLock : MonoBehaviour
{
    public GameObject Flash;
    public GameObject Ball;
    public Vector3 target;
    public bool setTarget;
    public float time = 3.25f;
    CpuMovement movement = new CpuMovement();
    CustomText.TimeKeeper reload = new CustomText.TimeKeeper();
    private bool fire = true;
    private Vector3 localR = new Vector3(0,0,14.5f);
    float z = 0;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Body").transform.position;
    }

    public bool FireReady()
    {
        return fire;
    }

    public void Fire(Vector3 offset)
    {
        
        if (FireReady())
        {
            // Without setTarget, each shot aims at the current position of the object named Body;
            // with it, the last assigned target is kept.
            if (!setTarget)
            {
                target = GameObject.Find("Body").transform.position;
            }

            reload.ForceStart(time);
            this.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, -55);
            z = -55;

            // A shot with positive x offset pushes the first child 0.02 back on local z. The shift
            // adds up with each such shot and is never undone here.
            if (offset.x > 0)
            {
                this.transform.GetChild(0).localPosition += new Vector3(0, 0, -0.02f);
            }
            GameObject instance = Instantiate(Flash, this.transform.position + offset, Flash.transform.rotation);
            instance.transform.parent = this.transform;
            (Instantiate(Ball, this.transform.position + offset, Ball.transform.rotation)).GetComponent<shotArrow>().trg = movement.MouseAngle(target, this.transform.position).moveVector;

            this.gameObject.GetComponent<AudioSource>().Play();
            fire = false;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (reload.CheckStatus())
        {
            fire = true;
            reload.Stop();
            
        }

        if (!fire)
        {
            // Lerp covers 1.2 × deltaTime of the remaining gap each frame. At 60 fps that is 0.02,
            // so the first step from -55 toward 14.5 moves about 1.39 degrees, and the steps
            // shrink near rest.
            z = Mathf.Lerp(z, localR.z, 1.2f * Time.deltaTime);
            this.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, z);
        }
    }
}
