/*
 * Builds one underworld level. StartGen darkens the day colours and sets bat spawners, hint text
 * and music by CurrentLvl. It then scatters a portal and level-gated ores and props, and builds a
 * 50 by 50 grid of floor tiles. CreateGeneration marks each square Stone inside a circle and Lava
 * outside. Border cuts a stone square to one triangle where two adjacent neighbours are lava, and
 * AddTile turns each square into a mesh object, queuing a lava triangle in SecondSquares to fill
 * the other half. FinishObjects runs Border before AddTile for every square, then builds the
 * queued fillers.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;

public class UnderworldGen : MonoBehaviour
{
    // Generation Variables 
    List<MapTile.Square> SecondSquares = new List<MapTile.Square>();
    /// <summary>
    /// Side length of a grid square in world units; CreateGeneration multiplies grid x and y by it.
    /// </summary>
    public float space = 4;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Looks up scene objects by name, so Folliage, MTiles, Buildings, strongerText and the three
    /// bat spawners must exist, or the member access on the null result throws; only Music is
    /// checked for null.
    /// </summary>
    public void StartGen()
    {
        // Only scales the random ranges, 5 to 45 for the portal and -10 to 60 for rock points; the
        // tile grid size comes from the 50 passed to CreateGeneration.
        int width = 15;
        // Read once here; every object placed below is offset from this world position.
        cornerUp = corner.position;

        folliage = GameObject.Find("Folliage").transform;
        mTiles = GameObject.Find("MTiles").transform;
        Build = GameObject.Find("Buildings").transform;
        timeOfDay tod = FindObjectOfType(typeof(timeOfDay)) as timeOfDay;

        PlanetSelect planetSelect = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
        if (planetSelect != null)
        {
            // A PlanetSelect in the scene overrides the serialized CurrentLvl; without one the
            // inspector value stays.
            CurrentLvl = planetSelect.underworld;
        }

        CustomText strongerText = GameObject.Find("strongerText").GetComponent<CustomText>();
        // Each channel of the three day colours drops by 0.05 per level, is clamped at 0, and has
        // alpha forced to 1. At level 4, a channel of 0.5 becomes 0.3.
        float r = tod.dayColors[0].r - (0.05f * CurrentLvl);
        float g = tod.dayColors[0].g - (0.05f * CurrentLvl);
        float b = tod.dayColors[0].b - (0.05f * CurrentLvl);
        if (r < 0) { r = 0f; }
        if (g < 0) { g = 0f; }
        if (b < 0) { b = 0f; }
        tod.dayColors[0] = new Color(r, g, b, 1f);

        r = tod.dayColors[1].r - (0.05f * CurrentLvl);
        g = tod.dayColors[1].g - (0.05f * CurrentLvl);
        b = tod.dayColors[1].b - (0.05f * CurrentLvl);
        if (r < 0) { r = 0f; }
        if (g < 0) { g = 0f; }
        if (b < 0) { b = 0f; }
        tod.dayColors[1] = new Color(r, g, b, 1f);

        r = tod.dayColors[2].r - (0.05f * CurrentLvl);
        g = tod.dayColors[2].g - (0.05f * CurrentLvl);
        b = tod.dayColors[2].b - (0.05f * CurrentLvl);
        if (r < 0) { r = 0f; }
        if (g < 0) { g = 0f; }
        if (b < 0) { b = 0f; }
        tod.dayColors[2] = new Color(r, g, b, 1f);

        // Blue bats join from level 3 and green from level 5; the level-12 block comes after
        // these, so its disabling wins.
        if (CurrentLvl > 2)
        {
            GameObject.Find("SpawnBatBlue").GetComponent<spawnChaos>().enabled = true;
        }
        if (CurrentLvl > 4)
        {
            GameObject.Find("SpawnBatGreen").GetComponent<spawnChaos>().enabled = true;
        }
        if (CurrentLvl >= 12)
        {
            // Level 20 skips the hint text and music and gets the dragon setup below.
            if(CurrentLvl != 20)
            {
                strongerText.Text = "Perhaps you're looking in the wrong place?";
                GameObject music = GameObject.Find("Music");
                if (music != null)
                {
                    music.GetComponent<AudioSource>().Play();
                }
            }
            GameObject.Find("SpawnBatBlue").GetComponent<spawnChaos>().enabled = false;
            GameObject.Find("SpawnBatGreen").GetComponent<spawnChaos>().enabled = false;
            GameObject.Find("SpawnBat").GetComponent<spawnChaos>().enabled = false;
        }

        if(CurrentLvl == 20)
        {
            // Level 20 spawns the dragon scene, hides the navigation controls and replaces all
            // three day colours with one fixed reddish tint, discarding the darkening above.
            GameObject.Instantiate(DragonLevel, new Vector3(-6, 3, 25.6f), DragonLevel.transform.rotation);
            GameObject.Find("nextUp").SetActive(false);
            GameObject.Find("nextDown").SetActive(false);
            GameObject.Find("navText").SetActive(false);
            tod.dayColors = new Color[] { new Color(0.7f, 0.4f, 0.4f), new Color(0.7f, 0.4f, 0.4f), new Color(0.7f, 0.4f, 0.4f)  };
        }


        strongerText.Reset();


        // One full stone circle centred at (16,16) with radius 44 in grid-local units;
        // CreateGeneration marks squares inside it Stone and the rest Lava.
        MapTile.CirclePoint[] circlePoints = new MapTile.CirclePoint[] {
            new MapTile.CirclePoint {Center = new Vector2(16, 16), Shade = "Stone",Distance = 44, FullCircle = true, Flip = true }, // Mountain
        };

        float nx;
        float ny;

        nx = UnityEngine.Random.Range(5f, width * 3);
        ny = UnityEngine.Random.Range(5f, width * 3);

        

        // rockKind cycles 0 to 12 over accepted points; it starts at -1 so the first is 0 and
        // resets to -1 after 12. Each kind is therefore tried on every 13th accepted point, and
        // kind 0 matches no GenRocks branch.
        int rockKind = -1;
        if (CurrentLvl < 20)
        {

            GameObject portal = GameObject.Instantiate(MapObjs[11], cornerUp + new Vector3(nx, ny, 1.5f) , MapObjs[11].transform.rotation);
            portal.transform.parent = folliage;
        }
        // Draws 1200 random points in [-10, 60) on both axes. Only those within 36 units (44 minus
        // 8) of (16,16) in the plane are passed to GenRocks.
        for (int i = 0; i < 1200; i++)
        {
            nx = UnityEngine.Random.Range(-10,width * 4f);
            ny = UnityEngine.Random.Range(-10, width * 4f);
            if (Vector2.Distance(new Vector2(16, 16), new Vector2(nx, ny)) < circlePoints[0].Distance - 8 )
            {
                rockKind++;
                GenRocks(rockKind, width, nx, ny);
                if (rockKind == 12)
                {
                    rockKind = -1;
                }
            }
        }

        // sizeValue 50 must match the width given to CreateGeneration, so that Border's index plus
        // or minus 50 lands on the adjacent row.
        List<GameObject> ObjList = FinishObjects(CreateGeneration(50f, circlePoints.ToList()), 50);

        // Applies rotate's rotation to corner after all tiles and objects have been created.
        corner.rotation = rotate.transform.rotation;
    }

    /// <summary>
    /// Places at most one object at (rx, ry) from cornerUp, chosen by distr and a roll calc in 0 to
    /// 19. A branch fires when calc is divisible by its modulus: %3 passes 7 of 20 rolls, %4 passes
    /// 5, %6 passes 4, %9 passes 3 and %11 passes 2.
    /// </summary>
    public void GenRocks(int distr, float width, float rx,float ry)
    {
        int calc = UnityEngine.Random.Range(0, 20);

        // Below level 12, copper appears from level 2, silver from 3, gold from 4 and geodes from
        // 5. Plain stone and coal appear only below level 3, and tin only at levels 0 and 1.
        if (CurrentLvl < 12)
        {
            if (distr == 1 && calc % 3 == 0 && CurrentLvl > 4)
            {
                GameObject ob = Instantiate(Geode, cornerUp + new Vector3(rx, ry, 1.2f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 2 && calc % 3 == 0 && CurrentLvl > 1)
            {
                GameObject ob = Instantiate(CopperStone, cornerUp + new Vector3(rx, ry, 1.2f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 3 && calc % 3 == 0 && CurrentLvl > 2)
            {
                GameObject ob = Instantiate(SilverStone, cornerUp + new Vector3(rx, ry, 1.2f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 4 && calc % 3 == 0 && CurrentLvl > 3)
            {
                GameObject ob = Instantiate(GoldStone, cornerUp + new Vector3(rx, ry, 1.2f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }

            if (distr == 5 && calc % 3 == 0 && CurrentLvl < 3)
            {
                GameObject ob = Instantiate(Stone, cornerUp + new Vector3(rx, ry, 1.2f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 6 && calc % 3 == 0 && CurrentLvl < 2)
            {
                GameObject ob = Instantiate(TinStone, cornerUp + new Vector3(rx, ry, 1.4f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }

            if (distr == 7 && calc % 4 == 0 && CurrentLvl < 3)
            {
                GameObject ob = Instantiate(Coal, cornerUp + new Vector3(rx, ry, 1.2f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 8 && calc % 4 == 0)
            {
                GameObject ob = Instantiate(MapObjs[8], cornerUp + new Vector3(rx, ry, 1.35f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 9 && calc % 6 == 0)
            {
                GameObject ob = Instantiate(MapObjs[9], cornerUp + new Vector3(rx, ry, 1.38f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 10 && calc % 6 == 0)
            {
                GameObject ob = Instantiate(MapObjs[10], cornerUp + new Vector3(rx, ry, 1.42f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }


            if (distr == 11 && calc % 11 == 0)
            {
                GameObject ob = Instantiate(MapObjs[12], cornerUp + new Vector3(rx, ry, 1.47f), MapObjs[12].transform.rotation);
                ob.transform.parent = folliage;
            }

            if (distr == 12 && calc % 3 == 0)
            {
                GameObject ob = Instantiate(MapObjs[17], cornerUp + new Vector3(rx, ry, 0.2f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
        } else
        {

            // From level 12 only three kinds remain: MapObjs[12] on a %9 roll, MapObjs[17] on
            // every distr 12 point and MapObjs[18] on every distr 8 point.
            if (distr == 11 && calc % 9 == 0)
            {
                GameObject ob = Instantiate(MapObjs[12], cornerUp + new Vector3(rx, ry, 1.47f), MapObjs[12].transform.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 12)
            {
                GameObject ob = Instantiate(MapObjs[17], cornerUp + new Vector3(rx, ry, 0.2f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
            if (distr == 8)
            {
                GameObject ob = Instantiate(MapObjs[18], cornerUp + new Vector3(rx, ry, 1.02f), objectRotate.rotation);
                ob.transform.parent = folliage;
            }
        }

    }
    /// <summary>
    /// Walks sqList in order, passing each position as Border's index so it can find neighbours,
    /// and returns every tile object created, with fillers last.
    /// </summary>
    private List<GameObject> FinishObjects(List<MapTile.Square> sqList, int sizeValue)
    {
        List<GameObject> returnList = new List<GameObject>();
        int v = 0;
        foreach (MapTile.Square sq in sqList)
        {
            // Border must come first, because it sets the triangles and TileType that AddTile
            // turns into the mesh and the filler.
            Border(sq, sqList, v++, sizeValue);
            GameObject go = AddTile(sq);

            returnList.Add(go);
        }

        // Fillers carry an empty TileType, so AddTile adds nothing to SecondSquares while this
        // foreach enumerates it; adding would make the enumeration throw.
        foreach (MapTile.Square sq in SecondSquares)
        {
            GameObject go = AddTile(sq);
            returnList.Add(go);
        }

        return returnList;
    }
    
    /// <summary>
    /// Creates a GameObject under mTiles whose mesh and MeshCollider use the square's corners,
    /// triangles and UVs. The name comes from TileName, and the tag is lava for Lava tiles and
    /// floor for all others.
    /// </summary>
    private GameObject AddTile(MapTile.Square sq)
    {
        GameObject So = new GameObject();

        So.transform.parent = mTiles;

        So.AddComponent<MeshRenderer>();
        MeshRenderer msh = So.GetComponent<MeshRenderer>();

        So.AddComponent<MeshFilter>();

        So.AddComponent<MeshCollider>();

        // Squares flagged Edge also get a 4-unit BoxCollider centred on the square's
        // LocationPoint.
        if (sq.Edge)
        {
            So.AddComponent<BoxCollider>();

            BoxCollider box = So.GetComponent<BoxCollider>();
            box.size = new Vector3(4, 4, 4);
            box.center = sq.LocationPoint;

            Debug.Log("dsfsdf_dsfffff");
        }
        So.tag = "floor";
        if (sq.TileName == "Lava")
        {
            So.tag = "lava";
        }
        So.name = sq.TileName;
        msh.material = sq.Shade;
        MeshFilter mf = So.GetComponent<MeshFilter>();
        MeshCollider mc = So.GetComponent<MeshCollider>();

        if (sq.TileName == "Sea")
        {
            So.AddComponent<ShowHook>();
        }



        // A square cut by Border has a TileType such as UpRightLava. This queues a lava square
        // over the same four corners whose triangle is the other half, so the two fill the quad.
        if (sq.TileType != "")
        {
            string tileType = "Sea";
            Material mMaterial = MapMaterials[1];
            mMaterial = MapMaterials[1];
            tileType = "Lava";

            MapTile.Square fliper = new MapTile.Square
            {
                Uvs = sq.Uvs,
                Shade = mMaterial,
                Merge = 0,
                TileName = tileType,
                TileType = "",
                LocationPoint = sq.LocationPoint,
                CornerPoints = sq.CornerPoints,
                Triangles = sq.Triangles
            };

            // The pairs meet on a diagonal: Border's DownLeft (0,3,2) with filler UpRight (0,1,3)
            // on the 0–3 diagonal, and DownRight (3,2,1) with UpLeft (0,1,2) on the 1–2 diagonal.
            if (sq.TileType.Contains("DownRight"))
            {
                fliper.Triangles = Triangles(0, MapTile.Orientation.DownRight);
            }
            else if (sq.TileType.Contains("DownLeft"))
            {
                fliper.Triangles = Triangles(0, MapTile.Orientation.DownLeft);
            }
            else if (sq.TileType.Contains("UpRight"))
            {
                fliper.Triangles = Triangles(0, MapTile.Orientation.UpRight);
            }
            else if (sq.TileType.Contains("UpLeft"))
            {
                fliper.Triangles = Triangles(0, MapTile.Orientation.UpLeft);
            }
            SecondSquares.Add(fliper);

        }



        // mf.mesh gives this object its own mesh instance. Vertices are set after Clear and before
        // triangles, because Unity rejects triangle indices that point past the vertex array.
        Mesh mesh = mf.mesh;

        mesh.Clear();
        mesh.vertices = sq.CornerPoints;
        mesh.triangles = sq.Triangles;
        mesh.uv = sq.Uvs;


        // Bounds and normals are recomputed before the collider takes the mesh, so culling,
        // lighting and collision all use the new geometry.
        mesh.RecalculateBounds();


        mesh.RecalculateNormals();
        mc.sharedMesh = mesh;
        return So;
    }

    /// <summary>
    /// Produces width times width squares in row-major order, y outer and x inner, each running
    /// from -20 to width minus 21. For width 50 that is 2500 squares, and square (x, y) sits at
    /// index (y + 20) × 50 + (x + 20).
    /// </summary>
    private List<MapTile.Square> CreateGeneration(float width, List<MapTile.CirclePoint> circleList)
    {
        List<MapTile.Square> mList = new List<MapTile.Square>();

        // Set the square corners 

        int RandX = 0;
        int RandY = 0;
        // Every corner shares this z, so the floor is flat.
        float Altitude = 20.65f;
        for (int y = -20; y < width - 20f; y++)
        {
            for (int x = -20; x < width - 20f; x++)
            {
                List<Vector2> CornerPoints = new List<Vector2>();

                string TileName = "Lava";
                float Merge = 0f;
                float GMerge = 0f;
                float merge_x = 0f;
                float merge_y = 0f;
                Material shade = MapMaterials[1];
                Vector2 cirlC = new Vector2(0, 0);
                float cirlR = 0f;
                Vector3 cmp = new Vector3(0, 0, 0);

                foreach (MapTile.CirclePoint cp in circleList)
                {
                    // Tests the square centre in grid-local units with z = Altitude against cirlC,
                    // a Vector2 promoted to z 0, so the 20.65 z gap counts. Square (0,0) has
                    // centre (2,2,20.65) and lies sqrt(14² + 14² + 20.65²) ≈ 28.6 from the centre,
                    // below 44, so it is Stone.
                    cmp = new Vector3((x * space) + (space / 2), (y * space) + (space / 2), Altitude);
                    if (cp.FullCircle)
                    {

                        cirlC = new Vector2(cp.Center.x, cp.Center.y);
                        cirlR = cp.Distance;
                    }

                    if (Vector3.Distance(cirlC, cmp) < cirlR && cp.Shade == "Stone")
                    {
                        TileName = "Stone";
                        shade = MapMaterials[0];
                    }
                }

                bool Edge = false;
                // Uses the cirlC left by the last full circle in the list. Corner square (-20,-20)
                // has centre (-78,-78,20.65), about 134.5 from (16,16,0), so it is an edge.
                if (Vector3.Distance(cirlC, cmp) > 80f)
                {
                    Edge = true;
                }
                // Corners and LocationPoint add mTiles' x and y to the grid coordinates, unlike
                // the circle test above. The four UVs map the corners to the texture's corners in
                // the same order.
                mList.Add(
                    new MapTile.Square
                    {
                        TileName = TileName,
                        Shade = shade,
                        Merge = Merge,
                        Edge = Edge,
                        GMerge = GMerge,
                        MergeSlope = new Vector2(merge_x, merge_y),
                        LocationPoint = new Vector3((x * space) + RandX + mTiles.position.x + (space / 2), (y * space) + RandY + mTiles.position.y + (space / 2), Altitude),
                        CornerPoints = new Vector3[]
                        {
                            new Vector3((x * space) + RandX + mTiles.position.x,  (y * space) + RandY + mTiles.position.y,  Altitude), // 0 bottom left 
                            new Vector3((x* space) + space + RandX + mTiles.position.x,  (y* space) + RandY + mTiles.position.y,  Altitude), // 1 bottom right
                            new Vector3((x * space) + RandX + mTiles.position.x,  (y * space) + space + RandY + mTiles.position.y,  Altitude), // 2 top left 
                            new Vector3((x* space) + space + RandX + mTiles.position.x,  (y* space) + space + RandY + mTiles.position.y,  Altitude), // 3 top right 

                        },
                        Uvs = new Vector2[]
                        {
                            new Vector2(0,0),
                            new Vector2(1,0),
                            new Vector2(0,1),
                            new Vector2(1,1)
                        },
                        Triangles = Triangles(0, MapTile.Orientation.Full)

                });
            }
        }
        return mList;
    }

    /// <summary>
    /// Neighbours are sizeValue before and after index (adjacent rows) and one before and after
    /// (adjacent in the row). A non-Lava square with lava in the row before plus a lava side
    /// neighbour keeps one triangle, and the same holds for lava in the row after. Its TileType
    /// becomes the cut direction plus the neighbour's name. Lava squares, squares with no such
    /// pair, and squares failing the index check keep or get Full.
    /// </summary>
    public void Border(MapTile.Square sq, List<MapTile.Square> sqList, int index, int sizeValue)
    {
        Debug.Log(sqList.Count);
        int topIndex = index - (sizeValue);
        int bottomIndex = index + sizeValue;

        int rightIndex = index + 1;
        int leftIndex = index - 1;

        // All four indices must lie strictly between 0 and Count. With 50 per row, indices 0 to 50
        // and the last row 2450 to 2499 fail and fall back to Full.
        if (topIndex > 0 && topIndex < sqList.Count && bottomIndex > 0 && bottomIndex < sqList.Count && rightIndex > 0 && rightIndex < sqList.Count && leftIndex > 0 && leftIndex < sqList.Count)
            {
            MapTile.Square topMost = sqList[topIndex];
            MapTile.Square bottomMost = sqList[bottomIndex];

            MapTile.Square rightMost = sqList[rightIndex];
            MapTile.Square leftMost = sqList[leftIndex];


            List<string> OccupationList = new string[] { "Lava" }.ToList();
            if (topMost != null && bottomMost != null && leftMost != null && rightMost != null)
            {
                if (!OccupationList.Contains(sq.TileName))
                {
                    // The row before is checked first, so a square with lava in both adjacent rows
                    // only ever gets a row-before cut.
                    if (OccupationList.Contains(topMost.TileName))
                    {
                        if (OccupationList.Contains(rightMost.TileName))
                        {
                            sq.Triangles = Triangles(0, MapTile.Orientation.DownLeft);
                            sq.TileType = "UpRight" + rightMost.TileName;
                        }
                        else if (OccupationList.Contains(leftMost.TileName))
                        {
                            sq.Triangles = Triangles(0, MapTile.Orientation.DownRight);
                            sq.TileType = "UpLeft" + leftMost.TileName;
                        }
                    }
                    else
                    if (OccupationList.Contains(bottomMost.TileName))
                    {
                        if (OccupationList.Contains(rightMost.TileName))
                        {
                            sq.Triangles = Triangles(0, MapTile.Orientation.UpLeft);
                            sq.TileType = "DownRight" + rightMost.TileName;
                        }
                        else if (OccupationList.Contains(leftMost.TileName))
                        {
                            sq.Triangles = Triangles(0, MapTile.Orientation.UpRight);
                            sq.TileType = "DownLeft" + leftMost.TileName;
                        }
                    }
                    else
                    {
                        sq.Triangles = Triangles(0, MapTile.Orientation.Full);
                    }
                }
                else
                {
                    sq.Triangles = Triangles(0, MapTile.Orientation.Full);
                }

            }
            if(sq.Triangles == null)
            {
                sq.Triangles = Triangles(0, MapTile.Orientation.Full);
            }
        } else
        {
            sq.Triangles = Triangles(0, MapTile.Orientation.Full);
        }




    }

    /// <summary>
    /// Returns indices into the four corner vertices, offset by inx (every shown call passes 0).
    /// Full gives two triangles and each half-square orientation gives one. Reversing the list
    /// flips every triangle's winding, and so the side Unity draws as front; Full becomes
    /// 1,2,3,2,1,0.
    /// </summary>
    public int[] Triangles(int inx, MapTile.Orientation Orient)
    {
        List<int> qList = new List<int>();
        if (Orient == MapTile.Orientation.Full)
        {
            qList.Add(inx);
            qList.Add(inx + 1);
            qList.Add(inx + 2);

            qList.Add(inx + 3);
            qList.Add(inx + 2);
            qList.Add(inx + 1);
        }
        else if (Orient == MapTile.Orientation.UpLeft)
        {
            qList.Add(inx);
            qList.Add(inx + 1);
            qList.Add(inx + 2);
        }
        else if (Orient == MapTile.Orientation.UpRight)
        {
            qList.Add(inx);
            qList.Add(inx + 1);
            qList.Add(inx + 3);
        }
        else if (Orient == MapTile.Orientation.DownLeft)
        {
            qList.Add(inx);
            qList.Add(inx + 3);
            qList.Add(inx + 2);
        }
        else if (Orient == MapTile.Orientation.DownRight)
        {
            qList.Add(inx + 3);
            qList.Add(inx + 2);
            qList.Add(inx + 1);
        }

        qList.Reverse();
        return qList.ToArray();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public GameObject floorPrefab;
    public GameObject Stone;
    public GameObject Coal;

    public GameObject Geode;

    public GameObject SilverStone;
    public GameObject CopperStone;
    public GameObject TinStone;
    public GameObject GoldStone;
    /// <summary>
    /// Index 0 is the stone material and index 1 the lava material in CreateGeneration and AddTile.
    /// </summary>
    public Material[] MapMaterials;
    /// <summary>
    /// Indexed at 8, 9, 10, 11 (the portal), 12, 17 and 18, so it needs at least 19 entries.
    /// </summary>
    public GameObject[] MapObjs;
    public Transform corner;
    /// <summary>
    /// Set from corner.position at the start of StartGen; spawned objects are placed relative to
    /// it.
    /// </summary>
    public Vector3 cornerUp;
    public Transform objectRotate;

    public Transform rotate;

    /// <summary>
    /// Reassigned in StartGen by looking up the scene objects named Folliage, MTiles and Buildings.
    /// </summary>
    public Transform folliage;

    public Transform mTiles;

    public Transform Build;

    public GameObject DragonLevel;

    public int Levels;

    /// <summary>
    /// Overwritten from PlanetSelect.underworld when one exists; it gates the colours, spawners,
    /// ores and the level-20 setup.
    /// </summary>
    public int CurrentLvl;

    public Vector3 Center;
}
