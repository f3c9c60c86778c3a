using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // Save and load (JOBS.md 6): the save and load buttons, what is kept across scenes, death, and the castle and epilogue portals.
    public class SaveGameTests
    {
        /// <summary>
        /// Every save and load file in these tests lives here. One game writes into this folder and
        /// a later one reads from it.
        /// </summary>
        const string Folder = "SavedGames/tempSave/";

        // Prefabs and sprite text, the planet and the load object that live across scenes, the Camera kept by dontDestroyLoad.
        const string Start = @"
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
new Letter
add Letter SpriteRenderer
prefab Letter
new msg
add msg SpriteRenderer
new OnlyText msg
add OnlyText CustomText
set OnlyText.CustomText.spritePrefab @Letter
prefab msg
new bubble
prefab bubble
new planet
add planet PlanetSelect
new Camera
add Camera dontDestroyLoad
new load
add load LoadSpecific
add load DontDestroy
set load.LoadSpecific.loadFile true
";

        // A scene's own objects: the surface (or the castle, with an UnderworldGen), the robot, messages, save and load buttons.
        static string Scene(string world)
        {
            // underworldSave is the text True or False, depending on whether the world brings an
            // UnderworldGen. Only the castle scene does.
            return @"
new tl
add tl TextLibrary
set tl.TextLibrary.Alphabet &a &b &c &d &e &f &g &h &i &j &k &l &m &n &o &p &q &r &s &t &u &v &w &x &y &z &. &0 &1 &2 &3 &4 &5 &6 &7 &8 &9 &! &? &: &$ ""&#"" &@ &/ &, &' &\""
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
set ScienceMenu.researchStatus.researchNames Rocketry Smelting
set ScienceMenu.researchStatus.status false false
" + world + @"
new save
add save SaveLoad
set save.SaveLoad.underworldSave " + world.Contains("UnderworldGen") + @"
new notify
add notify notifyMessage
set notify.notifyMessage.prefab @msg
set notify.notifyMessage.bubble @bubble
set notify.notifyMessage.cmra ""@Main Camera""
new saveButton
pos saveButton -3,-3,-5
add saveButton BoxCollider
add saveButton savegameStatus
new loadButton
pos loadButton 3,-3,-5
add loadButton BoxCollider
add loadButton LoadSavedGame
run 1
wait 0.55
";
        }

        const string Surface = @"
new map
add map MapTile
set map.MapTile.MapMaterials &Sea &Lava &Grass &GG &Savanna &Desert &Stone &Sand &Ice &Water
set map.MapTile.MapObjs @Tree @Bush @Boulder @Crystal @Rocket
set map.MapTile.rotate @rotate";

        /// <summary>
        /// Each loaded scene needs its own tagged Main Camera, since notifyMessage finds its cmra
        /// under that name.
        /// </summary>
        const string NewCamera = "new \"Main Camera\"\nset \"Main Camera\".tag MainCamera\npos \"Main Camera\" 0,0,-10\nadd \"Main Camera\" Camera\n";

        // The surface of the chosen planet is generated and saved first.
        static void OnSurface()
        {
            Play.Run(Start);
            Directory.CreateDirectory(Folder);
            // The chosen star "Soul 7" and planet "Kepler 12" together name the world file, "Soul
            // 7_Kepler 12.falData".
            File.WriteAllText(Folder + "stars.falData", "!Soul 7\n0,0,-0.01\n^Kepler 12\nEarth Like\n|Thin Oxygen\n600\n1.00\n||Mineral|Metals|Organic\n0\n");
            Play.Then(Scene(Surface));
        }

        static string[] Messages()
        {
            return Object.FindObjectsOfType<CustomText>().Where(t => t.name == "OnlyText").Select(t => t.Text).ToArray();
        }

        // The save button writes the player, science, star and world files; the load button keeps the load object and
        // goes to "block", whose SaveLoad brings the player and research back, and whose own Camera gives way to the kept one.
        // Death lets go of what was kept, and a click in "died" empties the save folder.
        [Fact]
        public void SavedGameLoadsBackAndDeathEmptiesTheSaveFolder()
        {
            OnSurface();
            // Order 7 and Smelting are set before saving so that, once they are cleared, only the
            // load can bring them back.
            Play.Then("set robot.Consume.Order 7\ncall ScienceMenu.researchStatus.SetResearch Smelting\nclick saveButton");
            Assert.Equal(new[] { "Saved Game!" }, Messages());
            // The names are sorted because Directory.GetFiles gives no set order.
            Assert.Equal(new[] { "player.falData", "science.falData", "Soul 7_Kepler 12.falData", "stars.falData" },
                Directory.GetFiles(Folder).Select(Path.GetFileName).OrderBy(f => f).ToArray());

            // blockCamera is renamed Camera and carries dontDestroyLoad, like the kept camera.
            // Only one survives the load, which the Single check below requires.
            string printed = Play.Then("set robot.Consume.Order 0\nset ScienceMenu.researchStatus.status false false\nclick loadButton\nrun 1\n"
                + NewCamera + "new blockCamera\nadd blockCamera dontDestroyLoad\nset blockCamera.name Camera\n" + Scene(Surface));
            Assert.Contains("[scene] block", printed);
            Assert.True(GameObject.Find("load").GetComponent<LoadSpecific>().loadFile);
            Assert.Single(Object.FindObjectsOfType<dontDestroyLoad>());
            Assert.Equal(7, Object.FindObjectOfType<Consume>().Order);
            Assert.True(Object.FindObjectOfType<researchStatus>().CheckResearch("Smelting"));

            // Death let go of the kept load object, so the died scene gets a new one.
            printed = Play.Then("call robot.shotHit.DestroyObject\nrun 1\n" + NewCamera
                + "new load\nadd load LoadSpecific\nnew dead\nadd dead BoxCollider\nadd dead died\nrun 1\nclick dead\nrun 1");
            Assert.Contains("[scene] died", printed);
            // The click in "died" must end the run in intro, and it must also empty the save
            // folder.
            Assert.EndsWith("[scene] intro" + System.Environment.NewLine, printed);
            Assert.Empty(Directory.GetFiles(Folder));
        }

        // Where a comma is the decimal mark the saved place of the scene loads back as it was.
        [Fact]
        public void TheScenesPlaceLoadsBackUnderACommaLocale()
        {
            // Under de-DE, float text uses a comma, so 1.5 would be written as "1,5". The culture
            // is put back in finally so that later tests run under the usual one.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                OnSurface();
                Play.Then("pos SceneContainer 1.5,-2.25,0\nclick saveButton\nclick loadButton\nrun 1\n" + NewCamera
                    + "new blockCamera\nadd blockCamera dontDestroyLoad\nset blockCamera.name Camera\n" + Scene(Surface));
                Assert.Equal(new Vector3(1.5f, -2.25f, 0), GameObject.Find("SceneContainer").transform.position);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        // The castle portal saves and takes the robot to underworld level 20, where the buttons save and load nothing;
        // the epilogue portal lets go of what was kept, saves the player and the castle beside the surface, and loads "Epilogue".
        [Fact]
        public void CastleRefusesSaveAndLoadAndEpilogueLetsGoOfKeptObjects()
        {
            OnSurface();
            string printed = Play.Then("new portal\npos portal 0,3,-5\nadd portal BoxCollider\nadd portal PortalCastleTime\nrun 1\nclick portal\nrun 1\n"
                + NewCamera + Scene("new underworld\nadd underworld UnderworldGen") + "click saveButton\nclick loadButton");
            Assert.Contains("[scene] underworld", printed);
            Assert.Equal(20, GameObject.Find("planet").GetComponent<PlanetSelect>().underworld);
            // One message per button press, with its trailing space, and no scene change.
            Assert.Equal(new[] { "Nothing can save you here! ", "Nothing can save you here! " }, Messages());
            Assert.DoesNotContain("[scene] block", printed);

            printed = Play.Then("new epilogue\npos epilogue 0,3,-5\nadd epilogue BoxCollider\nadd epilogue PortalEpilogue\nrun 1\nclick epilogue\nrun 1");
            Assert.Contains("[scene] Epilogue", printed);
            Assert.Null(GameObject.Find("load"));
            Assert.Null(GameObject.Find("Camera"));
            string[] world = File.ReadAllLines(Folder + "Soul 7_Kepler 12.falData");
            Assert.Contains("__OVERWORLD__", world);
            Assert.Contains("__UNDERWORLD__20", world);
            // Only the last two lines of the player file are checked.
            Assert.Equal(new[] { "?", "_" }, File.ReadAllLines(Folder + "player.falData").TakeLast(2));
        }
    }
}
