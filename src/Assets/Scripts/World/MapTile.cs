/*
 * Builds the planet floor as one mesh object per 4-unit square on a 50 by 50 grid, then scatters
 * foliage and can place a rocket. StartGen picks a floor material and a foliage set from
 * PlanetSelect's planet type, using grass when there is no PlanetSelect, and lays out discs of
 * land or pond. CreateGeneration marks each square sea, land or pond by the last disc that holds
 * its center. FinishObjects runs Border so a land square with sea on two sides keeps only its
 * inner half, and AddTile builds each square under MTiles, queueing the missing sea half in
 * SecondSquares for a second pass. MTiles then takes the rotation of the rotate transform.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapTile : MonoBehaviour
{
    /// <summary>
    /// One grid cell: TileName is Sea, SvaWater or Mesh (land) and decides the tag, TileType is set
    /// by Border on shore squares, Merge and MergeSlope feed the shore blend, and the last three
    /// arrays become its mesh.
    /// </summary>
    public class Square
    {
        public string TileName;
        public string TileType = "";
        public Material Shade;
        public float Merge;
        public float GMerge;
        public bool Edge;
        public Vector2 MergeSlope;
        public Vector3 LocationPoint;
        public Vector3[] CornerPoints;
        public int[] Triangles;
        public Vector2[] Uvs;
    }

    /// <summary>
    /// A disc: squares whose center lies closer than Distance to Center take Shade, which is a
    /// floor material name or SvaWater; CreateGeneration uses only discs with FullCircle set.
    /// </summary>
    public class CirclePoint
    {
        public Vector2 Center;
        public string Shade;
        public float Distance;
        public bool FullCircle;
        public bool Flip;
    }

    public enum Orientation { Full, UpLeft, UpRight, DownLeft, DownRight }

    // Generation Variables 
    List<Square> SecondSquares = new List<Square>();
    /// <summary>
    /// Square side in world units; the 8-unit shore blend is 2 * space, and AddTile's box colliders
    /// are sized 4 to match.
    /// </summary>
    float space = 4;
    float Altitude = 20.65f;
    Transform folliage;
    Transform mTiles;

    // MapMaterials: 0 sea, 9 pond water (as SaveLoad stores them), floors found by name: Grass, GG, Savanna, Desert
    public Material[] MapMaterials;
    // MapObjs: found by name: Tree, Bush, Boulder, Crystal, Cactus, Rocket
    public GameObject[] MapObjs;
    public Transform rotate;

    public void StartGen(bool rocket)
    {
        int width = 50;
        folliage = GameObject.Find("Folliage").transform;
        mTiles = GameObject.Find("MTiles").transform;

        PlanetSelect planetSelect = FindObjectOfType(typeof(PlanetSelect)) as PlanetSelect;
        string type = "grass";
        if (planetSelect != null)
        {
            type = planetSelect.planetType;
        }

        string floor = "Grass";
        string[] objs = new string[] { "Tree", "Bush", "Boulder" };
        if (type == "gg")
        {
            floor = "GG";
            objs = new string[] { "Crystal", "Boulder" };
        }
        else if (type == "desert")
        {
            floor = "Desert";
            objs = new string[] { "Cactus", "Boulder" };
        }
        else if (type == "savanna")
        {
            floor = "Savanna";
        }

        // land in the middle of the sea; a water world gets small islands, a savanna ponds
        List<CirclePoint> circlePoints = new List<CirclePoint>();
        // Grid centers run from -78 to 118 on each axis, so a radius of 60 around (16,16) leaves
        // sea on every side.
        circlePoints.Add(new CirclePoint { Center = new Vector2(16, 16), Shade = floor, Distance = 60, FullCircle = true });
        // A water world shrinks the main disc to 24 and adds three islands, a savanna adds three
        // ponds, and other types add none; later discs win in CreateGeneration, so ponds cut into
        // the land.
        for (int i = 0; i < 3; i++)
        {
            if (type == "ww")
            {
                circlePoints[0].Distance = 24;
                circlePoints.Add(new CirclePoint { Center = new Vector2(Random.Range(-60f, 90f), Random.Range(-60f, 90f)), Shade = floor, Distance = Random.Range(10f, 20f), FullCircle = true });
            }
            if (type == "savanna")
            {
                circlePoints.Add(new CirclePoint { Center = new Vector2(Random.Range(-24f, 56f), Random.Range(-24f, 56f)), Shade = "SvaWater", Distance = Random.Range(6f, 12f), FullCircle = true });
            }
        }

        List<Square> sqList = CreateGeneration(width, circlePoints);
        FinishObjects(sqList, width);

        // Foliage goes only on plain land: not a shore half, not an edge square, and only on a
        // 1-in-8 roll, since the int Range excludes 8; the ±1.5 jitter stays inside the 4-unit
        // square.
        foreach (Square sq in sqList)
        {
            if (sq.TileName == "Mesh" && sq.TileType == "" && !sq.Edge && Random.Range(0, 8) == 0)
            {
                GameObject prefab = Obj(objs[Random.Range(0, objs.Length)]);
                Vector3 at = sq.LocationPoint + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), -0.5f);
                Instantiate(prefab, at, prefab.transform.rotation).transform.parent = folliage;
            }
        }

        if (rocket)
        {
            AddRocket();
        }

        if (rotate == null)
        {
            rotate = GameObject.Find("rotate").transform;
        }
        mTiles.rotation = rotate.rotation;
    }

    public void AddRocket()
    {
        GameObject rocket = Obj("Rocket");
        Vector3 tiles = GameObject.Find("MTiles").transform.position;
        Vector3 at = new Vector3(tiles.x + 24, tiles.y + 16, Altitude - 0.5f);
        Instantiate(rocket, at, rocket.transform.rotation).transform.parent = GameObject.Find("Buildings").transform;
    }

    GameObject Obj(string name)
    {
        return MapObjs.First(o => o.name == name);
    }

    private void FinishObjects(List<Square> sqList, int sizeValue)
    {
        int index = 0;
        foreach (Square sq in sqList)
        {
            // Border must run before AddTile on the same square, as it sets the Triangles and
            // TileType that AddTile reads; it only reads the neighbours' TileName, so the order of
            // the neighbours does not matter.
            Border(sq, sqList, index++, sizeValue);
            AddTile(sq);
        }

        // Sea halves queued by AddTile above have an empty TileType, so building them queues
        // nothing and SecondSquares is not changed while it is being enumerated.
        foreach (Square sq in SecondSquares)
        {
            AddTile(sq);
        }
    }

    private void AddTile(Square sq)
    {
        GameObject tile = new GameObject();

        tile.transform.parent = mTiles;

        tile.AddComponent<MeshRenderer>();
        MeshRenderer meshRenderer = tile.GetComponent<MeshRenderer>();

        tile.AddComponent<MeshFilter>();

        // Squares more than 80 from (16,16) get a 4-unit box collider at their center, so
        // meshCollider stays null and the mesh is not handed to a collider.
        if (sq.Edge)
        {
            tile.AddComponent<BoxCollider>();

            BoxCollider box = tile.GetComponent<BoxCollider>();
            box.size = new Vector3(4, 4, 4);
            box.center = sq.LocationPoint;
        }
        else
        {
            tile.AddComponent<MeshCollider>();
        }
        tile.tag = "floor";
        tile.name = sq.TileName;
        // Reading material after setting it gives this renderer its own copy, so the per-tile
        // floats below leave other tiles that share Shade unchanged.
        meshRenderer.material = sq.Shade;
        if (sq.MergeSlope.x > 0 || sq.MergeSlope.y > 0)
        {
            meshRenderer.material.SetFloat("_SlopeX", sq.MergeSlope.x);
            meshRenderer.material.SetFloat("_SlopeY", sq.MergeSlope.y);
        }
        meshRenderer.material.SetFloat("_Merge", sq.Merge);
        meshRenderer.material.SetFloat("_MergeGreen", sq.GMerge);
        MeshFilter meshFilter = tile.GetComponent<MeshFilter>();
        MeshCollider meshCollider = tile.GetComponent<MeshCollider>();

        if (sq.TileName == "Sea")
        {
            tile.tag = "ocean";
            tile.AddComponent<ShowHook>();
        }
        if (sq.TileName == "SvaWater")
        {
            tile.tag = "water";
            tile.AddComponent<ShowHook>();
        }

        // A shore square shows only its land half, so a Sea square on the same corners gets the
        // other half. The corner word in TileType picks that half: UpRightSea, land with sea at
        // lower y and higher x, gives the UpRight half, whose right angle is at corner 1, the sea
        // side.
        if (sq.TileType != "")
        {
            Square flipSide = new Square
            {
                Uvs = sq.Uvs,
                Shade = MapMaterials[0],
                TileName = "Sea",
                LocationPoint = sq.LocationPoint,
                CornerPoints = sq.CornerPoints,
                Triangles = sq.Triangles
            };

            if (sq.TileType.Contains("DownRight"))
            {
                flipSide.Triangles = Triangles(0, Orientation.DownRight);
            }
            else if (sq.TileType.Contains("DownLeft"))
            {
                flipSide.Triangles = Triangles(0, Orientation.DownLeft);
            }
            else if (sq.TileType.Contains("UpRight"))
            {
                flipSide.Triangles = Triangles(0, Orientation.UpRight);
            }
            else if (sq.TileType.Contains("UpLeft"))
            {
                flipSide.Triangles = Triangles(0, Orientation.UpLeft);
            }
            SecondSquares.Add(flipSide);
        }

        Mesh mesh = meshFilter.mesh;

        // Vertices go in before triangles, since Unity rejects indices past the vertex count; the
        // normals follow the triangles' winding.
        mesh.Clear();
        mesh.vertices = sq.CornerPoints;
        mesh.triangles = sq.Triangles;
        mesh.uv = sq.Uvs;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        if (meshCollider != null)
        {
            meshCollider.sharedMesh = mesh;
        }
    }

    private List<Square> CreateGeneration(float width, List<CirclePoint> circleList)
    {
        // Squares are added with y outer and x inner, each running from -20 to 29, so a square's
        // list index is (y + 20) * width + (x + 20), which Border depends on.
        List<Square> mList = new List<Square>();

        // Set the square corners 
        for (int y = -20; y < width - 20f; y++)
        {
            for (int x = -20; x < width - 20f; x++)
            {
                string TileName = "Sea";
                float Merge = 0f;
                float merge_x = 0f;
                float merge_y = 0f;
                Material shade = MapMaterials[0];
                Vector2 center = new Vector2((x * space) + (space / 2), (y * space) + (space / 2));

                // Each disc that holds the center overwrites name, shade and blend, resetting
                // Merge and slope first, so the last such disc alone decides the square.
                foreach (CirclePoint circle in circleList)
                {
                    float distance = Vector2.Distance(circle.Center, center);
                    if (circle.FullCircle && distance < circle.Distance)
                    {
                        TileName = "SvaWater";
                        shade = MapMaterials[9];
                        Merge = 0f;
                        merge_x = 0f;
                        merge_y = 0f;
                        if (circle.Shade != "SvaWater")
                        {
                            TileName = "Mesh";
                            shade = MapMaterials.First(m => m.name.Contains(circle.Shade));
                        }
                        // Blending happens only within 2 * space = 8 of a land disc's rim: at
                        // distance 58 in a radius-60 disc, Merge = 1 - 2 / 8 = 0.75, and the slope
                        // is the unit direction from the disc's center times 0.75.
                        if (circle.Shade != "SvaWater" && circle.Distance - distance < space * 2)
                        {
                            // floor turns to sand toward the shore, sloping away from the land's center
                            Merge = 1f - (circle.Distance - distance) / (space * 2);
                            merge_x = (center.x - circle.Center.x) / distance * Merge;
                            merge_y = (center.y - circle.Center.y) / distance * Merge;
                        }
                    }
                }

                // Corners and LocationPoint add MTiles' position; Edge marks centers farther than
                // 80 from the main disc's center.
                mList.Add(
                    new Square
                    {
                        TileName = TileName,
                        Shade = shade,
                        Merge = Merge,
                        Edge = Vector2.Distance(new Vector2(16, 16), center) > 80f,
                        GMerge = 0f,
                        MergeSlope = new Vector2(merge_x, merge_y),
                        LocationPoint = new Vector3((x * space) + mTiles.position.x + (space / 2), (y * space) + mTiles.position.y + (space / 2), Altitude),
                        CornerPoints = new Vector3[]
                        {
                            new Vector3((x * space) + mTiles.position.x,  (y * space) + mTiles.position.y,  Altitude), // 0 bottom left 
                            new Vector3((x * space) + space + mTiles.position.x,  (y * space) + mTiles.position.y,  Altitude), // 1 bottom right
                            new Vector3((x * space) + mTiles.position.x,  (y * space) + space + mTiles.position.y,  Altitude), // 2 top left 
                            new Vector3((x * space) + space + mTiles.position.x,  (y * space) + space + mTiles.position.y,  Altitude), // 3 top right 
                        },
                        Uvs = new Vector2[]
                        {
                            new Vector2(0,0),
                            new Vector2(1,0),
                            new Vector2(0,1),
                            new Vector2(1,1)
                        },
                        Triangles = Triangles(0, Orientation.Full)
                    });
            }
        }
        return mList;
    }

    /// <summary>
    /// Neighbours come from list positions: minus or plus width gives the square at lower or higher
    /// y, and minus or plus 1 gives the one beside it. When a bounds check fails, as in the first
    /// and last rows, the square stays full.
    /// </summary>
    private void Border(Square sq, List<Square> sqList, int index, int sizeValue)
    {
        // the square below (topIndex), above (bottomIndex), right (rightIndex) and left (leftIndex) of this one
        int topIndex = index - (sizeValue);
        int bottomIndex = index + sizeValue;

        int rightIndex = index + 1;
        int leftIndex = index - 1;

        if (topIndex > 0 && topIndex < sqList.Count && bottomIndex > 0 && bottomIndex < sqList.Count && rightIndex > 0 && rightIndex < sqList.Count && leftIndex > 0 && leftIndex < sqList.Count)
        {
            Square topMost = sqList[topIndex];
            Square bottomMost = sqList[bottomIndex];

            Square rightMost = sqList[rightIndex];
            Square leftMost = sqList[leftIndex];

            List<string> OccupationList = new string[] { "Sea" }.ToList();
            // Only land squares are cut, and only when sea lies at lower or higher y (lower y is
            // checked first) and also to the right or left (right is checked first). The land
            // keeps the half whose right angle is at the corner away from both: sea at lower y and
            // to the right keeps DownLeft, corner 2.
            if (!OccupationList.Contains(sq.TileName))
            {
                if (OccupationList.Contains(topMost.TileName))
                {
                    if (OccupationList.Contains(rightMost.TileName))
                    {
                        sq.Triangles = Triangles(0, Orientation.DownLeft);
                        sq.TileType = "UpRight" + rightMost.TileName;
                    }
                    else if (OccupationList.Contains(leftMost.TileName))
                    {
                        sq.Triangles = Triangles(0, Orientation.DownRight);
                        sq.TileType = "UpLeft" + leftMost.TileName;
                    }
                }
                else
                if (OccupationList.Contains(bottomMost.TileName))
                {
                    if (OccupationList.Contains(rightMost.TileName))
                    {
                        sq.Triangles = Triangles(0, Orientation.UpLeft);
                        sq.TileType = "DownRight" + rightMost.TileName;
                    }
                    else if (OccupationList.Contains(leftMost.TileName))
                    {
                        sq.Triangles = Triangles(0, Orientation.UpRight);
                        sq.TileType = "DownLeft" + leftMost.TileName;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corners are 0 (low x, low y), 1 (high x, low y), 2 (low x, high y) and 3 (high x, high y).
    /// Full gives two triangles; each half gives one, with its right angle at corner 0 for UpLeft,
    /// 1 for UpRight, 2 for DownLeft and 3 for DownRight. first shifts every index and is 0 in all
    /// calls here.
    /// </summary>
    int[] Triangles(int first, Orientation orientation)
    {
        List<int> indices = new List<int>();
        if (orientation == Orientation.Full)
        {
            indices.Add(first);
            indices.Add(first + 1);
            indices.Add(first + 2);

            indices.Add(first + 3);
            indices.Add(first + 2);
            indices.Add(first + 1);
        }
        else if (orientation == Orientation.UpLeft)
        {
            indices.Add(first);
            indices.Add(first + 1);
            indices.Add(first + 2);
        }
        else if (orientation == Orientation.UpRight)
        {
            indices.Add(first);
            indices.Add(first + 1);
            indices.Add(first + 3);
        }
        else if (orientation == Orientation.DownLeft)
        {
            indices.Add(first);
            indices.Add(first + 3);
            indices.Add(first + 2);
        }
        else if (orientation == Orientation.DownRight)
        {
            indices.Add(first + 3);
            indices.Add(first + 2);
            indices.Add(first + 1);
        }

        // Reversing the list reverses each triangle's vertex order, flipping the side it faces:
        // Full becomes 1,2,3 and 2,1,0.
        indices.Reverse();
        return indices.ToArray();
    }
}
