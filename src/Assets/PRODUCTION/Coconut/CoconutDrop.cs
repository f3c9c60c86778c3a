using UnityEngine;

public class CoconutDrop : MonoBehaviour
{

    public GameObject Prefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TriggerDrop()
    {
        // Drops only while the "Coco" child still has children; each drop spawns one Prefab and
        // destroys one of those children, so the supply runs out.
        GameObject g =  gameObject.transform.Find("Coco").gameObject;
        if(g.transform.childCount > 0)
        {
            // Spawn point is up to half a unit left or right, one unit up and 0.1 lower on z than
            // the tree.
            float x = Random.Range(-0.5f, 0.5f);
            Instantiate(Prefab, gameObject.transform.position + new Vector3(x, 1f, -0.1f), Prefab.transform.rotation);
            Destroy(g.transform.GetChild(0).gameObject);
        }
    }
}
