/*
 * Spawns random leaf prefabs above this object at random intervals between freqMin and freqMax;
 * each leaf is parented to "Misc" and removed after 15 s.
 */
using UnityEngine;

public class fallingLeaves : MonoBehaviour
{
    public float freqMax = 5;
    public float freqMin = 1;
    private int number = 3;
    public GameObject[] leaves;
    private CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    public GameObject Misc;
    // Start is called before the first frame update
    void Start()
    {
        // The integer Range excludes its maximum, giving 1 to 3.
        number = Random.Range(1, 4);
        var freq = Random.Range(freqMin, freqMax);
        Misc = GameObject.Find("Misc");
        tmk.Start(freq);
    }

    public void TriggerDrop(bool over = false) {
        // The post-decrement allows number + 1 unforced drops, e.g. 2 allows 3. over ignores the
        // count, and Update always passes it; the timer restarts only when a leaf drops.
        if (number-- >= 0 || over) {
            var pos = Random.Range(-0.7f, 0.7f);
            var leafnumber = Random.Range(0, leaves.Length);
            var foliage = Instantiate(leaves[leafnumber], this.transform.position + new Vector3(pos, 0.5f, -0.1f), this.transform.rotation);
            foliage.transform.parent = Misc.transform;
            Destroy(foliage,15f);
            var freq = Random.Range(freqMin, freqMax);
            tmk.Start(freq);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus()) {
            TriggerDrop(true);
        }
    }
}
