/*
 * A surface world is generated for a planet picked in a star file, saved, and then loaded back in
 * a new scene. The loaded tiles and objects are compared with the generated ones through sorted
 * text snapshots. Prefabs has to run before Surface because Surface refers to its prefabs and to
 * the planet object it creates.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
        const string Prefabs = @"
mouse 5000,5000
new Tree
new Bush
new Boulder
new Crystal
new Rocket
prefab Tree
prefab Bush
prefab Boulder
prefab Crystal
prefab Rocket
new planet
add planet PlanetSelect
";

        // The surface scene; the chosen planet comes from stars.falData when loadFile is set.
        static string Surface(bool rocketry, bool loadFile, bool loadStars)
        {
            // C# writes the booleans as "True" or "False" into the set lines.
            return @"
new MTiles
new Folliage
new Buildings
new rotate
new SceneContainer
new container
add container InventorySquares
new robot
add robot Consume
add robot shotHit
add robot energyLevel
new ScienceMenu
add ScienceMenu researchStatus
set ScienceMenu.researchStatus.researchNames Rocketry
set ScienceMenu.researchStatus.status " + rocketry + @"
new load
add load LoadSpecific
set load.LoadSpecific.loadFile " + loadFile + @"
set load.LoadSpecific.loadStars " + loadStars + @"
new map
add map MapTile
set map.MapTile.MapMaterials &Sea &Lava &Grass &GG &Savanna &Desert &Stone &Sand &Ice &Water
set map.MapTile.MapObjs @Tree @Bush @Boulder @Crystal @Rocket
set map.MapTile.rotate @rotate
new save
add save SaveLoad
";
        }

        /// <summary>
        /// Each child becomes one string made of its name, its tag and either its position or every
        /// mesh vertex. The "r" format keeps each float exact, and sorting removes any dependence
        /// on child order, so equal lists mean the same world.
        /// </summary>
        static List<string> Children(string parent)
        {
            List<string> all = new List<string>();
            foreach (Transform t in GameObject.Find(parent).transform)
            {
                MeshFilter mf = t.GetComponent<MeshFilter>();
                IEnumerable<Vector3> points = mf == null ? new[] { t.position } : mf.mesh.vertices.AsEnumerable();
                all.Add(t.name + " " + t.gameObject.tag + " " + string.Join(" ", points.Select(p => p.x.ToString("r") + "," + p.y.ToString("r") + "," + p.z.ToString("r"))));
            }
            all.Sort();
            return all;
        }

        // The surface is generated for the chosen planet and saved; the next scene loads the same world from the file.
        // Grass floors carry shader floats, gas giant floors none; the rocket comes with the new surface once Rocketry is
        // researched, else with the robot's return by rocket. LoadSpecific.Del then empties the save folder.
        [Theory]
        [InlineData("Kepler 12", "Grass", true)]
        [InlineData("Glyese 5", "GG", false)]
        public void SurfaceIsGeneratedSavedAndLoadedBack(string planet, string floor, bool rocketry)
        {
            Play.Run(Prefabs + Surface(rocketry, true, false));
            Directory.CreateDirectory("SavedGames/tempSave");
            // The Replace changes only the chosen planet's "@" to "^", and the other planet keeps
            // "@".
            File.WriteAllText("SavedGames/tempSave/stars.falData", ("!Soul 7\n0,0,-0.01\n@Kepler 12\nEarth Like\n|Thin Oxygen\n600\n1.00\n||Mineral|Metals|Organic\n0\n"
                + "@Glyese 5\nGas Giant\n|Thick Oxygen\n800\n12.00\n||Mineral|Metals|Organic\n0\n").Replace("@" + planet, "^" + planet));
            Play.Then("wait 0.55");

            // The save file is named from the star file's first entry, "Soul 7", followed by the
            // planet name.
            Assert.True(File.Exists("SavedGames/tempSave/Soul 7_" + planet + ".falData"));
            List<string> tiles = Children("MTiles"), objects = Children("Folliage");
            Assert.Contains(tiles, t => t.StartsWith("Sea ocean"));
            Assert.Contains(tiles, t => t.StartsWith("Mesh floor"));
            // Reading renderer.material gives an instance copy, so its name ends in " (Instance)".
            Assert.Equal(floor + " (Instance)", GameObject.Find("Mesh").GetComponent<MeshRenderer>().material.name);
            Assert.NotEmpty(objects);
            Assert.Equal(rocketry ? 1 : 0, GameObject.Find("Buildings").transform.childCount);

            // The new scene loads from the save, with Rocketry now researched. loadStars is on
            // only when no rocket was built before, so in both cases the Buildings check below
            // finds a rocket.
            Play.Then("call save.SaveLoad.SwapScenes Planet false\nrun 1\n" + Surface(true, false, !rocketry) + "wait 0.55");
            Assert.Equal(tiles, Children("MTiles"));
            Assert.Equal(objects, Children("Folliage"));
            Assert.Equal("Rocket(Clone)", GameObject.Find("Buildings").transform.GetChild(0).name);

            // loadStars is turned off first, then Del runs, and Del has to leave the save folder
            // empty.
            Play.Then("set load.LoadSpecific.loadStars false\ncall load.LoadSpecific.Del");
            Assert.Empty(Directory.GetFiles("SavedGames/tempSave"));
        }
    }
}
