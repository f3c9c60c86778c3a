/*
 * Grows a sapling into a tree on a timer, or lets it be cut down. Update adds growRate on each
 * tick, first after 10 s and then every 25 s. Once growCurrent passes 5, it spawns Tree yMove
 * above, under "Folliage", and removes the sapling's parent. Hit drops the child leaves and
 * removes the parent after 3.5 s.
 */
using UnityEngine;

public class saplingTree : MonoBehaviour
{
    public float growCurrent = 0;
    public float growRate = 0.1f;
    public float yMove = 1.5f;
    public GameObject Tree;

    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();

    // Start is called before the first frame update
    void Start()
    {
        tmk.Start(10);
    }

    public void Hit() {
        // The collider is turned off so the sapling cannot be hit again while its leaves fall.
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        var leaves = this.gameObject.GetComponentsInChildren<GravityLeaf>();
        foreach(GravityLeaf l in leaves) {
            if (l != null) 
            {
                l.TriggerDrop();
            }
        }
        Destroy(this.gameObject.transform.parent.gameObject, 3.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus()) {
            growCurrent += growRate;
            // With the default rate this takes about fifty ticks, roughly twenty minutes.
            if (growCurrent > 5f) {
                var foliage = GameObject.Find("Folliage");
                var tree = Instantiate(Tree, this.gameObject.transform.position + new Vector3(0, yMove, 0), this.gameObject.transform.rotation);
                tree.transform.parent = foliage.transform;
                Destroy(this.gameObject.transform.parent.gameObject);
            }
            tmk.Start(25f);
        }
    }
}
