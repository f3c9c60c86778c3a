/*
 * Draws a minimap under this object at one tenth of world scale: land tiles, water or lava
 * markers, carpenter workbenches and a marker for Body. After 2.25 seconds, Update calls CreateMap
 * with a full rebuild. Every 3.5 seconds after that, it calls CreateMap with only set, which keeps
 * the drawn tiles and redraws just the body marker and workbenches.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapDraw : MonoBehaviour
{
    public GameObject tile;
    public GameObject water;
    public GameObject LargeTile;
    public GameObject workbench;
    public GameObject character;
    GameObject flag;
    CustomText.TimeKeeper tmk = new CustomText.TimeKeeper();
    /// <summary>
    /// Tracks the workbench markers so each redraw can remove them without touching the tiles.
    /// </summary>
    List<GameObject> bench;
    /// <summary>
    /// False until the first CreateMap call, so the first draw is full and later ones are partial.
    /// </summary>
    bool on = false;

    // Start is called before the first frame update
    void Start()
    {
        
        bench = new List<GameObject>();
        tmk.Start(2.25f);
                
    }

    public void CreateMap(bool only = false)
    {
        GameObject tiles = GameObject.Find("MTiles");

        GameObject building = GameObject.Find("Buildings");

        GameObject body = GameObject.Find("Body");


        // Unity defers Destroy to the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        if (transform.childCount > 0 && !only)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        if(flag != null)
        {
            Destroy(flag);
        }

        flag = Instantiate(character, Vector3.zero, character.transform.rotation);
        flag.transform.parent = transform;

        // Example: Body at (50, 20, 0) puts the marker at local (5, 2.8, -0.1). Each layer has its
        // own z: tiles -0.01, water -0.02, benches -0.04, marker -0.1.
        Vector3 v = body.transform.position / 10;
        v.z = -0.1f;
        v.y += 0.8f;
        flag.transform.localPosition = v;

        if (!only)
        {
            int tileCount = tiles.transform.childCount;

            for (int i = 0; i < tileCount; i++)
            {
                Transform g = tiles.transform.GetChild(i);
                if (!(g.gameObject.name.Contains("Wave") || g.gameObject.name.Contains("Sea") || g.gameObject.name.Contains("Water")))
                {
                    GameObject obj = null;

                    // A tile container with a single child gets the LargeTile prefab instead of
                    // the small one.
                    if (tileCount == 1)
                    {
                        obj = Instantiate(LargeTile, Vector3.zero, LargeTile.transform.rotation);
                    }
                    else
                    {
                        obj = Instantiate(tile, Vector3.zero, tile.transform.rotation);
                    }

                    obj.transform.parent = transform;

                    MeshFilter mf = g.gameObject.GetComponent<MeshFilter>();

                    Vector3 baseV = new Vector3(0, 0, 0);

                    if(mf != null)
                    {
                        // Each tile is placed by the first vertex of its mesh, divided by ten. A
                        // tile without a MeshFilter lands at the map origin.
                        baseV = mf.mesh.vertices[0];
                    }

                    Vector3 v2 = baseV / 10;
                    v2.z = -0.01f;
                    obj.transform.localPosition = v2;
                }
                
                // This check is separate from the land check. A lava-tagged tile whose name lacks
                // Wave, Sea and Water therefore gets both a land tile and a water marker.
                if (g.gameObject.name.Contains("Water") || g.gameObject.transform.tag == "lava")
                {
                    GameObject obj = Instantiate(water, Vector3.zero, tile.transform.rotation);

                    obj.transform.parent = transform;

                    MeshFilter mf = g.gameObject.GetComponent<MeshFilter>();

                    Vector3 baseV = new Vector3(0, 0, 0);

                    if (mf != null)
                    {
                        baseV = mf.mesh.vertices[0];
                    }

                    Vector3 v2 = baseV / 10;
                    v2.z = -0.02f;
                    obj.transform.localPosition = v2;
                }
                
            }
        }

        int buildingCount = building.transform.childCount;

        // Benches are cleared and rebuilt even on partial redraws, so each redraw shows the
        // current carpenter buildings.
        if(bench.Count > 0)
        {
            for (int j = 0; j < bench.Count; j++)
            {
                Destroy(bench[j]);
            }
            bench = new List<GameObject>();
        }

        for (int i = 0; i < buildingCount; i++)
        {
            Transform g = building.transform.GetChild(i);

            if (g.gameObject.name.Contains("carpenter"))
            {
                GameObject obj = Instantiate(workbench, Vector3.zero, workbench.transform.rotation);

                obj.transform.parent = transform;
                Vector3 v2 = g.position / 10;
                v2.z = -0.04f;
                obj.transform.localPosition = v2;

                bench.Add(obj);
            }
        }
    }



    // Update is called once per frame
    void Update()
    {
        if (tmk.CheckStatus())
        {
            CreateMap(on);
            on = true;
            tmk.Start(3.5f);
        }
    }
}
