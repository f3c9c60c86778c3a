using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 20: fairies (FairyHut and its menu of SetFairyTask buttons, FairyControl, FairyMove).
    public class FairyTests
    {
        // A morning (time 4.5 of a 20 long day, rising), a ripe wheat crop in "Buildings" 3 units from the hut,
        // FairyControl, the hut with its Fairy prefab and its menu: a wheat button, a none button and the close button.
        static readonly string Scene = "seed 7\n" + Play.Items("wheat") + Play.Mouse + @"
new Camera
add Camera Camera
new container
new CodeSource
add CodeSource CodeSource
new sun
add sun Light
new day
add day timeOfDay
set day.timeOfDay.Directional @sun
set day.timeOfDay.dayColors 0.2,0.2,0.4 1,1,1 1,0.8,0.6
set day.timeOfDay.Time 4.5
set day.timeOfDay.incr 1
set day.timeOfDay.DayLength 20
new Buildings
new crop Buildings
pos crop 3,-3,0
add crop SpriteRenderer
add crop BoxCollider2D
add crop CropGrow
set crop.CropGrow.sprites &c0 &c1 &c2
set crop.CropGrow.CropName wheat
set crop.CropGrow.crnt 10
add crop harvestOnClick
set crop.harvestOnClick.objName Wheat
set crop.harvestOnClick.ItemName wheat
new control
add control FairyControl
set control.FairyControl.HarvestableCrops wheat
new package
add package BoxCollider2D
add package clickHarvest
new image package
add package/image SpriteRenderer
prefab package
new fairy
add fairy SpriteRenderer
add fairy FairyMove
set fairy.FairyMove.packagePrefab @package
prefab fairy
new menu
new wheat menu
pos menu/wheat -2,3,0
add menu/wheat BoxCollider2D
add menu/wheat SetFairyTask
set menu/wheat.SetFairyTask.Task wheat
new none menu
pos menu/none 2,3,0
add menu/none BoxCollider2D
add menu/none SetFairyTask
new x menu
pos menu/x 4,4,0
add menu/x BoxCollider2D
add menu/x XObject
prefab menu
new hut
pos hut 0,-3,0
add hut BoxCollider2D
add hut FairyHut
set hut.FairyHut.Fairy @fairy
set hut.FairyHut.menu @menu
run 2
click hut
";

        /// <summary>
        /// Every FairyMove in the scene, so this includes the hut's fairies and any the test adds
        /// itself.
        /// </summary>
        static FairyMove[] Fairies() { return Object.FindObjectsOfType<FairyMove>(); }

        [Fact]
        public void HutSetToWheatSendsAFairyToHarvestItThatBringsTheWheatHomeAtDusk()
        {
            // Scene ends by clicking the hut, so its menu clone is already open here.
            string printed = Play.Run(Scene + "click menu(Clone)/wheat");
            Assert.Equal("wheat", GameObject.Find("hut").GetComponent<FairyHut>().TaskAssignment);
            // Choosing a task also closes the menu.
            Assert.Null(GameObject.Find("menu(Clone)"));

            Play.Then("wait 12");
            Assert.Contains(Fairies(), f => f.status == "Harvest" && f.task.TaskName == "wheat");

            printed += Play.Then("wait 48"); // harvested, then home at dusk, and out again in the next morning
            Assert.Null(GameObject.Find("crop"));
            // The crop is gone, so the only clickHarvest left is the package the fairy dropped,
            // and it must lie within 1 of the hut.
            clickHarvest package = Object.FindObjectOfType<clickHarvest>();
            Assert.Equal(new[] { "wheat" }, package.ItemName);
            // At least one wheat, since the exact count is not pinned.
            Assert.True(package.quantity[0] >= 1);
            Assert.True(Vector3.Distance(package.transform.position, GameObject.Find("hut").transform.position) < 1);
            Assert.DoesNotContain("Exception", printed);
        }

        [Fact]
        public void WithTaskNoneTheFairiesOnlyWander()
        {
            Play.Run(Scene + "click menu(Clone)/none\nwait 25");
            Assert.Equal("none", GameObject.Find("hut").GetComponent<FairyHut>().TaskAssignment);
            Assert.NotEmpty(Fairies());
            Assert.All(Fairies(), f => Assert.Equal("Move", f.status));
            Assert.NotNull(GameObject.Find("crop"));
        }

        // A fairy whose hut is gone wanders by day and by night.
        [Fact]
        public void AFairyWithoutItsHutWanders()
        {
            // Made after the hut, the stray has no hut of its own and no package prefab.
            string printed = Play.Run(Scene + "click menu(Clone)/none\nnew stray\nadd stray FairyMove\nwait 40");
            Assert.Equal("Move", GameObject.Find("stray").GetComponent<FairyMove>().status);
            Assert.DoesNotContain("Exception", printed);
        }

        // Under a culture that writes 2,5 for 2.5, the fairy's save line keeps its seven fields (its hut's id the second)
        // and a task's line its ten, as their loads split them at commas.
        [Fact]
        public void UnderACommaCultureFairyAndTaskSaveLinesKeepTheirFields()
        {
            // Kept and restored in finally because tests run one after another in this process,
            // and later ones must not inherit de-DE.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // These are fractional values, so a float written with the culture's comma would
                // add fields to the task's line.
                Play.Run(Scene + "click menu(Clone)/wheat\nwait 12\nset control.FairyControl.tasks[0].AssignedFairyID f1\n"
                    + "set control.FairyControl.tasks[0].TaskLocation 2.5,-3.25,0");
                // Only the first line of the save belongs to the fairy.
                string[] fairy = Play.Then("call fairy(Clone).FairyMove.CreateSave").Split('\n')[0].Split(',');
                Assert.Equal(7, fairy.Length);
                Assert.Equal(GameObject.Find("hut").GetComponent<FairyHut>().HutID, fairy[1]);
                // The second line of FairyControl's save is the first task, the one set above.
                Assert.Equal(10, Play.Then("call control.FairyControl.CreateSave").Split('\n')[1].Split(',').Length);
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }
    }
}
