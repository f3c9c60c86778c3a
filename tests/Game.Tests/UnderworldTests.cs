using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 8: the underworld (UnderworldGen, spawnChaos) and the ways down and up (UnderworldMenu, GoDeeper, GoToSurface).
    public class UnderworldTests
    {
        // The rock prefabs; MapObjs names the ones the save must know (longer names first: the save matches by Contains).
        static readonly string[] Rocks = { "Stone", "Coal", "Geode", "SilverStone", "CopperStone", "TinStone", "GoldStone" };
        /// <summary>
        /// The order here is the order UnderworldGen.MapObjs receives, so a position in that array
        /// keeps its meaning only while this order holds. Every name containing "Stone" sits before
        /// "Stone" itself, so a saved "SilverStone(Clone)" is matched as SilverStone and not as
        /// Stone.
        /// </summary>
        static readonly string[] MapObjs = { "SilverStone", "CopperStone", "GoldStone", "TinStone", "Geode", "Coal", "Stone", "o7",
            "Mushroom", "Crystal", "Bones", "Portal", "Torch", "o13", "o14", "o15", "o16", "Crack", "Skull" };

        /// <summary>
        /// These are created once, ahead of the first scene. After every scene change the tests
        /// read the level from this PlanetSelect without creating it again, so it must outlive the
        /// loads.
        /// </summary>
        const string Persist = "new planet\nadd planet PlanetSelect\nnew Camera\nadd Camera dontDestroyLoad\n";

        // What the surface and the underworld scenes share: the save folder, time, research, the robot and its stats.
        const string Common = @"
new load
add load LoadSpecific
new SoundFX
add SoundFX AudioSource
new Sun
add Sun Light
new TimeControl
add TimeControl timeOfDay
set TimeControl.timeOfDay.Directional @Sun
set TimeControl.timeOfDay.dayColors 0.5,0.5,0.6 0.2,0.2,0.3 0.4,0.4,0.5
set TimeControl.timeOfDay.incr 0
new ScienceMenu
add ScienceMenu researchStatus
set ScienceMenu.researchStatus.researchNames Rocketry
set ScienceMenu.researchStatus.status false
new SceneContainer
new Body SceneContainer
new Head SceneContainer
new MTiles
new Folliage
new Buildings
new Square
prefab Square
new Corner
new container
add container InventorySquares
set container.InventorySquares.Square @Square
set container.InventorySquares.Corner @Corner
" + Play.Stats;

        /// <summary>
        /// The collider is what "click Cave" lands on. Up, at 0,4,-1 in the underworld, is set up
        /// the same way.
        /// </summary>
        const string Surface = Common + "new Cave\nadd Cave BoxCollider\nadd Cave UnderworldMenu\npos Cave 0,-4,-1\nnew save\nadd save SaveLoad\n";

        // A new scene brings its own camera.
        const string NewCamera = "new \"Main Camera\"\nset \"Main Camera.tag\" MainCamera\nadd \"Main Camera\" Camera\npos \"Main Camera\" 0,0,-10\n";

        static string Underworld()
        {
            // The Concat creates Portal, with the other map objects, before the lines that add its
            // collider and GoDeeper. The rocks come last and are also wired one by one into their
            // named UnderworldGen fields. underworldSave makes this scene's SaveLoad write the
            // underworld save.
            return Common + Play.Letters + @"
new strongerText
add strongerText CustomText
set strongerText.CustomText.spritePrefab @Letter
set strongerText.CustomText.Text deeper
new rotate
new corner
pos corner -40,-40,0
new objectRotate
new bat
prefab bat
new SpawnBat
add SpawnBat spawnChaos
set SpawnBat.spawnChaos.Creature @bat
new SpawnBatBlue
add SpawnBatBlue spawnChaos
set SpawnBatBlue.spawnChaos.Creature @bat
set SpawnBatBlue.spawnChaos.enabled false
new SpawnBatGreen
add SpawnBatGreen spawnChaos
set SpawnBatGreen.spawnChaos.Creature @bat
set SpawnBatGreen.spawnChaos.enabled false
" + string.Concat(MapObjs.Where(n => !Rocks.Contains(n)).Concat(Rocks).Select(n => "new " + n + "\nprefab " + n + "\n")) + @"
add Portal BoxCollider
add Portal GoDeeper
new gen
add gen UnderworldGen
set gen.UnderworldGen.corner @corner
set gen.UnderworldGen.objectRotate @objectRotate
set gen.UnderworldGen.rotate @rotate
set gen.UnderworldGen.MapMaterials &Stone &Lava
set gen.UnderworldGen.MapObjs " + string.Join(" ", MapObjs.Select(n => "@" + n)) + "\n"
                + string.Concat(Rocks.Select(n => "set gen.UnderworldGen." + n + " @" + n + "\n")) + @"
new tile
prefab tile
new flag
prefab flag
new map
add map MapDraw
set map.MapDraw.tile @tile
set map.MapDraw.water @tile
set map.MapDraw.LargeTile @tile
set map.MapDraw.character @flag
new Up
add Up BoxCollider
add Up GoToSurface
pos Up 0,4,-1
new save
add save SaveLoad
set save.SaveLoad.underworldSave true
";
        }

        static Dictionary<string, int> Count(string parent)
        {
            // Only direct children are counted, keyed by name, so spawned objects appear as
            // "Name(Clone)".
            return GameObject.Find(parent).transform.Cast<Transform>().GroupBy(t => t.name).ToDictionary(g => g.Key, g => g.Count());
        }

        /// <summary>
        /// The level code turns these spawners on and off; the tests read the result through
        /// enabled.
        /// </summary>
        static bool On(string spawner) { return GameObject.Find(spawner).GetComponent<spawnChaos>().enabled; }

        // From the surface the cave menu goes to level 0, generated with its level's rocks; the portal goes down to
        // level 1 (tin, stone, coal; no copper yet); the way up brings back level 0 as it was saved; up again is the
        // surface ("block"), and the player file no longer says the robot is underground.
        [Fact]
        public void DownThroughTheLevelsAndBackUp()
        {
            // Seed 11 fixes the generation, so the tile count of 2528 and the set of rocks on each
            // level stay repeatable.
            string output = Play.Run("seed 11\nmouse 100,100\n" + Persist + Surface + "run 2");
            // The "^" marks the current planet, as the WorldTests stars file does.
            File.WriteAllText("SavedGames/tempSave/stars.falData", "!Soul 7\r\n0,0,-0.01\r\n^Kepler 12\r\nEarth Like\r\n");
            // The new scene starts empty, so each change of scene is followed by a fresh camera
            // and a rebuilt underworld.
            output += Play.Then("click Cave\nrun 1\n" + NewCamera + Underworld() + "wait 0.6");
            Assert.Contains("[scene] underworld", output);
            Assert.Equal(0, Object.FindObjectOfType<PlanetSelect>().underworld);
            Assert.Equal(2528, GameObject.Find("MTiles").transform.childCount); // 50 x 50 and the lava under the border tiles
            // This is kept to prove that coming back up loads level 0 from its save rather than
            // generating a new one.
            Dictionary<string, int> level0 = Count("Folliage");
            Assert.Equal(1, level0["Portal(Clone)"]);
            Assert.Contains("TinStone(Clone)", level0.Keys);
            Assert.DoesNotContain("CopperStone(Clone)", level0.Keys);
            Assert.True(On("SpawnBat") && !On("SpawnBatBlue") && !On("SpawnBatGreen"));

            output += Play.Then("click Portal(Clone)\nrun 1\n" + NewCamera + Underworld() + "wait 0.6");
            Assert.Equal(1, Object.FindObjectOfType<PlanetSelect>().underworld);
            Assert.Contains("TinStone(Clone)", Count("Folliage").Keys);
            // Going down writes a line naming the level into the save.
            Assert.Contains("__UNDERWORLD__1", File.ReadAllLines("SavedGames/tempSave/_.falData"));

            output += Play.Then("click Up\nwait 0.1\n" + NewCamera + Underworld() + "wait 0.6");
            Assert.Equal(0, Object.FindObjectOfType<PlanetSelect>().underworld);
            // Equality needs the same names with the same counts, so any difference from the first
            // visit fails.
            Assert.Equal(level0, Count("Folliage"));
            // After the load every tile child is named Mesh, so the count by name equals the total
            // generated at first.
            Assert.Equal(2528, Count("MTiles")["Mesh"]);

            output += Play.Then("click Up\nwait 0.1");
            Assert.EndsWith("[scene] block\n", output.Replace("\r", ""));
            // -100 is the value PlanetSelect holds on the surface.
            Assert.Equal(-100, Object.FindObjectOfType<PlanetSelect>().underworld);
            Assert.Null(GameObject.Find("Camera"));
            // Here the last two lines of the player file are "?" and "_".
            Assert.Equal(new[] { "?", "_" }, File.ReadAllLines("SavedGames/tempSave/player.falData").TakeLast(2));
            Assert.DoesNotContain("Exception", output);
        }

        // The bat spawners by level: blue from level 3, green from 5, all off from 12, where the text asks if the
        // robot looks in the wrong place; level 20 is the dragon's lair, with the level arrows hidden.
        [Fact]
        public void BatSpawnersAndDeepLevels()
        {
            // The underworld scene is built directly, without the surface. Music, nextUp, nextDown
            // and navText exist because deep levels use them. StartGen is called again on the same
            // scene for each level set.
            string output = Play.Run("seed 11\nmouse 100,100\n" + Persist + Underworld() + @"
new Music
add Music AudioSource
new nextUp
new nextDown
new navText
new DragonLair
prefab DragonLair
set gen.UnderworldGen.DragonLevel @DragonLair
run 1
set planet.PlanetSelect.underworld 3
call gen.UnderworldGen.StartGen");
            // Level 3 is the first level shown to bring SilverStone.
            Assert.True(On("SpawnBat") && On("SpawnBatBlue") && !On("SpawnBatGreen"));
            Assert.Contains("SilverStone(Clone)", Count("Folliage").Keys);
            output += Play.Then("set planet.PlanetSelect.underworld 5\ncall gen.UnderworldGen.StartGen");
            Assert.True(On("SpawnBatGreen"));
            // The extra frame lets the text and the music take up level 12.
            output += Play.Then("set planet.PlanetSelect.underworld 12\ncall gen.UnderworldGen.StartGen\nrun 1");
            Assert.False(On("SpawnBat") || On("SpawnBatBlue") || On("SpawnBatGreen"));
            Assert.Equal("Perhaps you're looking in the wrong place?", GameObject.Find("strongerText").GetComponent<CustomText>().Text);
            Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);

            output += Play.Then("set planet.PlanetSelect.underworld 20\ncall gen.UnderworldGen.StartGen");
            Assert.NotNull(GameObject.Find("DragonLair(Clone)"));
            // GameObject.Find returns only active objects, so a hidden arrow reads as null.
            Assert.Null(GameObject.Find("nextDown"));
            Assert.DoesNotContain("Exception", output);
        }
    }
}
