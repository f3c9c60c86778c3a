/*
 * Drives the game through Play scripts: each test joins the shared Scene text with one building's
 * setup, then sends held items and clicks to it and checks component fields afterwards. Play.Run
 * starts a fresh scene from the script, and Play.Then keeps running that same scene, so the
 * assertions between calls see the state partway through. Hold writes an item straight into the
 * mouse before each click, and Get reads a component by object name. The chest test also writes a
 * save file to disk and calls SaveLoad by name from the script.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // Buildings on the surface (JOBS.md 14): furnace, barrel, chest, temple, and an item a building does not take.
    public class BuildingTests
    {
        // The item library, sprite text, messages, research, the held item and the inventory that UsableItem finds.
        static readonly string Scene = Play.Items() + Play.Letters + Play.Messages + Play.Inventory("100,100,0") + @"
new bubble
new Item bubble
add Item SpriteRenderer
prefab bubble
set note.notifyMessage.bubble @bubble
new ScienceMenu
add ScienceMenu researchStatus
set ScienceMenu.researchStatus.researchNames Smelting Glass
set ScienceMenu.researchStatus.status true false
new Body
pos Body 500,500,0
";

        /// <summary>
        /// Fuel items are wood and coal, and mode items are ironore and sand, which pair by
        /// position with the research names Smelting and Glass. Scene marks Smelting done and Glass
        /// not, which the sand test relies on.
        /// </summary>
        const string Furnace = @"
new furnace
add furnace BoxCollider
add furnace Animator
add furnace UsableItem
set furnace.UsableItem.objName furnace
set furnace.UsableItem.notifyIng wood coal
set furnace.UsableItem.modeIng ironore sand
set furnace.UsableItem.research Smelting Glass
run 2
";

        // The held item: what the robot carries on the mouse; moving off first makes the next click enter the building.
        static string Hold(string item, int qt)
        {
            // The item and quantity are set directly on MouseItem, so nothing is taken from the
            // inventory. The string ends with a newline so a click can follow it.
            return "mouse 3,3\nrun 1\nset mouse.MouseItem.ItemName " + item + "\nset mouse.MouseItem.quantity " + qt + "\n";
        }

        /// <summary>
        /// GameObject.Find only sees active objects and returns the first one with that name. A
        /// missing name makes GetComponent throw, which fails the test at that point.
        /// </summary>
        static T Get<T>(string name) where T : Component
        {
            return GameObject.Find(name).GetComponent<T>();
        }

        [Fact]
        public void FurnaceLitByHeldFuelTurnsHeldOreIntoBarsTickByTick()
        {
            Play.Run(Scene + Furnace + Hold("wood", 5) + "click furnace\nrun 2");
            UsableItem furnace = Get<UsableItem>("furnace");
            // Five wood give 10 fuel, two per piece.
            Assert.Equal(10, furnace.fuel);
            Assert.Equal("lit", furnace.mode);

            // After 1.5 s only one ironbar exists as a magneticItem. The ore is worked one unit
            // per tick, not all at once.
            Play.Then(Hold("ironore", 3) + "click furnace\nwait 1.5");
            Assert.Single(Object.FindObjectsOfType<magneticItem>());
            Play.Then("wait 4");
            magneticItem[] bars = Object.FindObjectsOfType<magneticItem>();
            Assert.Equal(3, bars.Length);
            Assert.All(bars, b => Assert.Equal("ironbar", b.ItemName[0]));
            // One fuel is spent per bar: 10 - 3 = 7.
            Assert.Equal(7, furnace.fuel);
            // The queue is empty once all three ores have become bars.
            Assert.Empty(furnace.q_name);
        }

        [Fact]
        public void HeldItemTheFurnaceDoesNotTakeShowsTheResearchMessageAndStaysInHand()
        {
            // The furnace is lit first, so the sand click is refused for the missing Glass
            // research and not for lack of fuel.
            Play.Run(Scene + Furnace + Hold("wood", 5) + "click furnace\nrun 2\n" + Hold("sand", 2) + "click furnace\nrun 1");
            // The message text keeps its trailing space, so the comparison must include it.
            Assert.Equal("Research Glass! ", GameObject.Find("msg(Clone)").transform.Find("OnlyText").GetComponent<CustomText>().Text);
            MouseItem mi = Get<MouseItem>("mouse");
            Assert.Equal("sand", mi.ItemName);
            Assert.Equal(2, mi.quantity);

            // a display given an item it has no entry for hands it back
            string printed = Play.Then("new display\npos display 6,0,0\nadd display BoxCollider\nadd display UsableItem\nset display.UsableItem.objName display\nrun 1\nclick display");
            Assert.Equal("none", Get<UsableItem>("display").mode);
            Assert.Equal(0, mi.quantity);
            Assert.DoesNotContain("Exception", printed);
        }

        [Fact]
        public void BarrelBrewsWhatItIsGivenAndItsMenuEntryHandsTheBrewOut()
        {
            // The barrel's Menu prefab holds one entry with a ProductionItem and a collider, so it
            // can be clicked once the menu is cloned.
            Play.Run(Scene + @"
new barrelMenu
new entry barrelMenu
add entry ProductionItem
add entry BoxCollider
prefab barrelMenu
new barrel
pos barrel 6,0,0
add barrel BoxCollider
add barrel ProductionBuilding
add barrel UsableItem
set barrel.UsableItem.objName barrel
set barrel.UsableItem.notifyIng juniperberry wheat corn agaveleaf
set barrel.UsableItem.Menu @barrelMenu
" + Hold("juniperberry", 1) + "click barrel\nrun 1");
            ProductionBuilding barrel = Get<ProductionBuilding>("barrel");
            // The first item given sets what the barrel brews, and maxHarvest takes the quantity
            // given, here 1.
            Assert.Equal("juniperberry", barrel.first);
            Assert.Equal(1, barrel.maxHarvest);
            Assert.Equal(0, Get<MouseItem>("mouse").quantity);

            Play.Then("wait 41"); // one unit each 20 s, and no more than was put in
            // Two 20 s intervals have passed, but curHarvest stops at maxHarvest.
            Assert.Equal(1, barrel.curHarvest);

            // Clicking the cloned menu's entry puts the brew at the barrel's position and resets
            // first, curHarvest and maxHarvest.
            Play.Then("click barrelMenu(Clone)/entry\nrun 1");
            magneticItem gin = Object.FindObjectOfType<magneticItem>();
            Assert.Equal("gin", gin.ItemName[0]);
            Assert.Equal(1, gin.quantity[0]);
            Assert.Equal(barrel.transform.position, gin.transform.position);
            Assert.Equal(0, barrel.curHarvest);
            Assert.Equal(0, barrel.maxHarvest);
            Assert.Equal("", barrel.first);
        }

        [Fact]
        public void ChestKeepsWhatIsPutInThroughTheWorldsSaveAndLoad()
        {
            // The x child carries an XObject that closes the menu. The nine slots s0 to s8 are
            // spread 2 units apart along x so each click lands on one slot.
            string menu = @"
new chestMenu
new x chestMenu
add x XObject
add x BoxCollider
set x.XObject.Notice true
pos x 0,3,0
";
            for (int i = 0; i < 9; i++)
            {
                string s = "chestMenu/s" + i;
                menu += "new s" + i + " chestMenu\nadd " + s + " BoxCollider\npos " + s + " " + (2 * i) + ",0,0\n" + Play.Slot(s);
            }
            // NAME is replaced twice, so the ChestBox prefab and the scene's ChestBox1 get the
            // same components.
            string chest = @"
add NAME BoxCollider
add NAME chestStore
add NAME UsableItem
set NAME.UsableItem.objName chest
set NAME.UsableItem.Menu @chestMenu
";
            // MapTile.MapObjs lists the ChestBox and Refinery prefabs, which the load rebuilds as
            // clones under Buildings. ChestBox1 and Refinery1 are the objects used before the
            // save.
            Play.Run(Scene + menu + "prefab chestMenu\nnew ChestBox\n" + chest.Replace("NAME", "ChestBox") + @"prefab ChestBox
new LoadSpecific
add LoadSpecific LoadSpecific
new rotate
new MTiles
new Folliage
new Buildings
new map
add map MapTile
new Refinery
add Refinery BoxCollider
add Refinery UsableItem
set Refinery.UsableItem.objName refinery
prefab Refinery
set map.MapTile.MapObjs @ChestBox @Refinery
new saver
add saver SaveLoad
new ChestBox1 Buildings
pos ChestBox1 20,20,0
new Refinery1 Buildings
pos Refinery1 -20,20,0
add Refinery1 BoxCollider
add Refinery1 UsableItem
set Refinery1.UsableItem.objName refinery
" + chest.Replace("NAME", "ChestBox1"));
            // a world saved before: SaveLoad loads it instead of making a new surface
            Directory.CreateDirectory("SavedGames/tempSave");
            // The path is relative to the process's current directory and is the same path later
            // passed to LoadFromFile.
            File.WriteAllText("SavedGames/tempSave/testSave.falData", "__OVERWORLD__\r\n");

            // Item 0 is renamed apple and given an image so a slot can show it. Holding empty
            // opens the chest, and holding four apples then fills slot s0.
            Play.Then("set lib.ItemLibrary.Items[0].ItemName apple\nset lib.ItemLibrary.Items[0].InventoryImage &apple\nwait 1\n" + Hold("empty", 0) + "click ChestBox1\n" + Hold("apple", 4) + "click \"chestMenu(Clone)/s0\"\nrun 1");
            chestStore store = Get<chestStore>("ChestBox1");
            Assert.Equal("apple", store.itms[0]);
            Assert.Equal(4, store.qty[0]);
            Assert.Equal(0, Get<MouseItem>("mouse").quantity);

            // Closing the menu comes before fuelling Refinery1 with two fuelcans. After SwapPrep
            // the originals are deactivated, so only the loaded clones answer Find.
            Play.Then("click \"chestMenu(Clone)/x\"\nrun 1\n" + Hold("fuelcan", 2) + "click Refinery1\ncall saver.SaveLoad.SwapPrep\nset ChestBox1.active false\nset Refinery1.active false");
            // Closing the menu clears the store's chest reference.
            Assert.Null(store.chest);
            Play.Then("call saver.SaveLoad.LoadFromFile SavedGames/tempSave/testSave.falData\nrun 1\n" + Hold("empty", 0) + "click \"ChestBox(Clone)\"\nrun 1");
            chestStore loaded = Get<chestStore>("ChestBox(Clone)");
            Assert.Equal("Buildings", loaded.transform.parent.name);
            // All nine slots are saved, and the unused ones come back as "empty".
            Assert.Equal(new[] { "apple", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty" }, loaded.itms);
            Assert.Equal(4, loaded.qty[0]);
            ItemSlot slot = GameObject.Find("chestMenu(Clone)").transform.Find("s0").GetComponent<ItemSlot>();
            Assert.Equal("apple", slot.Name);
            Assert.Equal(4, slot.quantity);

            // the loaded refinery still has its fuel and takes corn
            Play.Then("click \"chestMenu(Clone)/x\"\nrun 1\n" + Hold("corn", 3) + "click \"Refinery(Clone)\"");
            // Two fuelcans became 2 fuel, which survived the save and load. The three corn sit as
            // one queue entry with qt 3.
            Assert.Equal(2, Get<UsableItem>("Refinery(Clone)").fuel);
            Assert.Equal(0, Get<MouseItem>("mouse").quantity);
            Assert.Equal(3, Get<UsableItem>("Refinery(Clone)").q_name.Single().qt);
        }

        [Fact]
        public void TempleTurnsAHeldOfferingIntoFuelAndOrder()
        {
            // Value pairs with Ingredients by position, so ordervase is worth 10 and gold 2.5.
            Play.Run(Scene + @"
new robot
add robot Consume
set robot.Consume.enabled false
new temple
pos temple -6,0,0
add temple SpriteRenderer
add temple BoxCollider
add temple Temple
set temple.Temple.Ingredients ordervase gold
set temple.Temple.Value 10 2.5
set temple.Temple.Change &lit
set temple.Temple.TempleName order
new Light temple
add Light Light
" + Hold("ordervase", 3) + "click temple\nwait 1.5");
            Temple temple = Get<Temple>("temple");
            Assert.True(temple.light);
            Assert.Equal("lit", temple.GetComponent<SpriteRenderer>().sprite.name);
            // Three ordervases at 10 each give 30 Order.
            Assert.Equal(30, Get<Consume>("robot").Order);
            Assert.Equal(0, Get<MouseItem>("mouse").quantity);

            Play.Then("mouse 3,3\nrun 1\nclick temple\nrun 1"); // nothing held: a bubble for each offering, though the library lacks them
            // There is one bubble per entry in Ingredients, so two.
            Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "bubble(Clone)"));
        }
    }
}
