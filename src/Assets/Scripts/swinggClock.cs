/*
 * Steps a sword hand through the angles array, both on a repeating timer of timing seconds and on
 * each click. Index 0 plays the bell and every other index plays the tick. Each frame, the curl
 * weight is pinned to CurlPos minus move with zero rotation.
 */
using UnityEngine;

public class swinggClock : MonoBehaviour
{
    public Transform rotateC;
    public GameObject Bar;
    public GameObject Sword;
    public Vector3 move;
    public GameObject CurlWeight;
    public Transform CurlPos;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public Vector3[] angles;

    public float moveM = 0.1f;
    public float speed;
    public int i = 1;
    public float timing = 17.142f;
    public AudioClip tick;
    public AudioClip bell;
    public AudioSource audioSource;
    bool f;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        // i starts at 1, so the first shown index is 2 when angles has more than 2 entries. With 4
        // angles the sequence runs 2, 3, 0 (bell), 1, 2. A click advances the hand without
        // restarting the timer.
        TurnClock();
        tmk.Start(timing);
    }

    // Update is called once per frame
    void Update()
    {
        CurlWeight.transform.position = CurlPos.position - move;
        CurlWeight.transform.eulerAngles = new Vector3(0, 0, 0);
        if (tmk.CheckStatus())
        {
            TurnClock();
            tmk.Start(timing);
        }
    }


    private void OnMouseUp()
    {
        TurnClock();
    }

    public void TurnClock()
    {
        i++;
        if (i >= angles.Length)
        {
            i = 0;
        }
        if(i != 0)
        {
            audioSource.clip = tick;
        } else
        {
            audioSource.clip = bell;
        }
        Sword.transform.eulerAngles = angles[i];
        audioSource.Play();
    }
}
