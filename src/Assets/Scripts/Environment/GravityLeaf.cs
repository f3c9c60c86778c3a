/*
 * Makes a leaf fall from its start height to a floor below, accelerating and optionally spinning,
 * then play a landing sound once. Start measures the drop height by raycast, and FixedUpdate runs
 * the fall while wait is false. TriggerDrop releases a leaf held with wait set.
 */
using UnityEngine;

public class GravityLeaf : MonoBehaviour
{
    public float dist = 4;
    public float rate = 0.01f;
    public bool rotate;
    public bool wait;
    private float randAdd;
    public bool raycast = true;
    public float speed = -0.001f;
    private bool drct;
    public AudioClip audioClip;
    AudioSource audioSource;
    private bool played;
    // Start is called before the first frame update
    void Start()
    {
        org = this.transform.position.y;
        var x = Random.Range(1, 10);
        randAdd = Random.Range(-0.2f, 0.2f);
        // Random.Range(1, 10) yields 1 to 9, so even values choose clockwise spin 4 times in 9.
        if (x % 2 == 0) { drct = true; }
        if (raycast) {
            RaycastHit[] hit;
            // Uses the first hit tagged "floor" in the RaycastAll array, which is not ordered by
            // distance, and stops 0.55 short of it; with no such hit the inspector value of dist
            // stands.
            hit = Physics.RaycastAll(this.transform.position, new Vector3(0, -1, 0), 20f);
            if (hit.Length != 0) {
                for (var i = 0; i < hit.Length; i++) {
                    if (hit[i].transform.tag == "floor") {
                        dist = Vector3.Distance(this.transform.position, hit[i].point) - 0.55f;
                        break;
                    }
                }
            }
        }
        audioSource = GameObject.Find("SoundFX").GetComponent < AudioSource> ();
    }

    float org;
    void FixedUpdate()
    {
        if (!wait) {
            // Falls while above the start height minus dist, shifted by a per-leaf random offset
            // of up to ±0.2.
            if (this.transform.position.y > org - dist + randAdd) {
                // speed starts negative and drops by rate each step, so the fall accelerates; 60 *
                // deltaTime scales each step to a 60 Hz rate.
                this.transform.position += new Vector3(0, speed * (60 * Time.deltaTime), 0);
                speed -= rate;
                if (rotate) {
                    if (drct) {
                        RotateRight();
                    } else {
                        RotateLeft();
                    }
                }
            }
            else
            {
                if(audioClip != null && !played) {
                    var distF = Vector3.Distance(this.transform.position, GameObject.Find("Main Camera").transform.position);
                    // Volume is 3 / camera distance, capped at 1. Below 0.3 (camera more than 10
                    // units away) the sound is skipped but still marked as played.
                    var vol = (1 / distF) * 3;
                    if(vol > 1) { vol = 1; }
                    if (vol > 0.3f)
                    {
                        audioSource.volume = vol;
                        audioSource.clip = audioClip;
                        audioSource.Play();
                    }
                    played = true;
                }
            }
        }
    }

    public void TriggerDrop() {
        wait = false;
    }

    private void RotateRight() {
        // Each step turns rate * 5000 degrees, 50 with the default rate.
        this.transform.Rotate(Vector3.forward * -rate * 5000);
    }
    private void RotateLeft() {
        this.transform.Rotate(Vector3.forward * rate * 5000);
    }
}
