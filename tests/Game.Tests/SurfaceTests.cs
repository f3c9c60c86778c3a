using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 9, 10, 16, 17 and 24: moving and harvesting on the map, side view and rocket repair, crops, bees, day and night.
    public class SurfaceTests
    {
        // The planet surface's common objects: sprite text, item library, inventory, held item, messages, stats,
        // the robot (wheel, body, arms with their tools), the equipment boxes and the two weapon slots.
        static string Surface()
        {
            string s = "seed 3" + Play.Letters + Play.Items("wood", "stone", "berry", "sword", "bow", "iron", "coconut")
                + Play.Inventory("-20,-20,0") + Play.Messages + Play.Stats + @"
set mouse.MouseItem.hold false
pos Stats 0,65,0
set energy.energyLevel.lossRate 0
new SoundFX
add SoundFX AudioSource
new Camera
add Camera Camera
pos Camera 0,60,-10
new Buildings
new Folliage
new Misc
new CodeSource
add CodeSource CodeSource
" + Play.Info + @"
new Robot
new Wheel Robot
pos Wheel 0,-0.8,0
add Wheel RotateWheel
new Body Robot
new Head Robot
pos Head 0,0.6,0
new EyeL Robot
new EyeR Robot
new roboProp Robot
add roboProp RotateAround
add roboProp AudioSource
new line roboProp
new line2 roboProp
set roboProp.RotateAround.speed 3
set roboProp.RotateAround.axAud &chop
set roboProp.RotateAround.pkAud &mine
new equip
add equip equipInfo
";
            foreach (var (side, x) in new[] { ("R", 0.3f), ("L", -0.3f) })
            {
                string arm = side == "R" ? "RightArm" : "LeftArm", farm = arm + "/" + side + "farm", l = side == "R" ? "" : "L";
                s += $@"
new shoulder{side} roboProp
pos shoulder{side} {x},0.3,0
new {arm} roboProp
pos {arm} {x},0,0
new elbow{side} {arm}
pos {arm}/elbow{side} {x},-0.3,0
new {side}farm {arm}
pos {farm} {x},-0.6,0
new Pick{l} {farm}
new axe{l} {farm}
new Fishing{(side == "R" ? "" : "2")} {farm}
set roboProp.RotateAround.{(side == "R" ? "Point" : "Point2")} @shoulder{side}
set roboProp.RotateAround.{(side == "R" ? "PointRight" : "PointLeft")} @{arm}/elbow{side}
set roboProp.RotateAround.{arm} @{arm}
set roboProp.RotateAround.{side}farm @{farm}
set roboProp.RotateAround.Pick{l} @{farm}/Pick{l}
set roboProp.RotateAround.axe{l} @{farm}/axe{l}
set roboProp.RotateAround.Fishing{(side == "R" ? "" : "2")} @{farm}/Fishing{(side == "R" ? "" : "2")}
";
            }
            foreach (string box in new[] { "axeBox", "pickBox", "whCheck", "wpCheck" })
                s += $"new {box}\nadd {box} CheckBox\nnew tick {box}\nset {box}.CheckBox.CheckObj @{box}/tick\n";
            s += "set equip.equipInfo.axe @axeBox\nset equip.equipInfo.pick @pickBox\n";
            return s + "new EquipWeapon\n" + Play.Slot("EquipWeapon") + "new SecondWeapon\n" + Play.Slot("SecondWeapon");
        }

        // The map's mover on the Main Camera, driving the robot and its arms.
        const string MoveBlock = @"
add ""Main Camera"" MoveBlockScene
set ""Main Camera.MoveBlockScene.SceneCont"" @Robot
set ""Main Camera.MoveBlockScene.Wheel"" @Wheel
set ""Main Camera.MoveBlockScene.Robo"" @roboProp
set ""Main Camera.MoveBlockScene.EyeL"" @EyeL
set ""Main Camera.MoveBlockScene.EyeR"" @EyeR
";

        static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
        static int Held(string item) { return Object.FindObjectOfType<InventorySquares>().TotalCount(item); }
        static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
        static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

        // Job 9: a click on a tree (axe) and a rock (pick) in reach harvests them with the arms; W and D move the robot,
        // which runs into a sapling and a ripe bush on its way; SwapWeapon swaps the weapon slots.
        [Fact]
        public void OnTheMapTheRobotMovesHarvestsTreesAndRocksKnocksDownPlantsAndSwapsWeapons()
        {
            string printed = Play.Run(Surface() + MoveBlock + @"
new nut
add nut SpriteRenderer
prefab nut
new tree
pos tree 1.5,0.5,0
add tree BoxCollider
add tree HarvestableItem
set tree.HarvestableItem.sourceName tree
set tree.HarvestableItem.MapRun true
set tree.HarvestableItem.SetHarvest true
set tree.HarvestableItem.ItemName wood
set tree.HarvestableItem.quantity 2
set tree.HarvestableItem.DropItems[0].ItemName coconut
add tree CoconutDrop
set tree.CoconutDrop.Prefab @nut
new Coco tree
new coconut tree/Coco
new rock
pos rock -1.5,0.2,0
add rock BoxCollider
add rock HarvestableItem
set rock.HarvestableItem.sourceName rock
set rock.HarvestableItem.MapRun true
set rock.HarvestableItem.SetHarvest true
set rock.HarvestableItem.ItemName stone iron
set rock.HarvestableItem.quantity 3 1
new saplingSet
new sapling saplingSet
pos sapling 0.6,0,0
set sapling.tag sapling
add sapling BoxCollider
add sapling saplingTree
new leaf sapling
add leaf GravityLeaf
set leaf.GravityLeaf.wait true
set leaf.GravityLeaf.raycast false
new cut
prefab cut
new bush
pos bush 1.6,0,0
set bush.tag sapling
add bush SpriteRenderer
add bush BoxCollider
add bush GroundPlant
set bush.GroundPlant.sprites &bush0 &bush1
set bush.GroundPlant.prefab @cut
set bush.GroundPlant.finished true
set bush.GroundPlant.Drop berry
set bush.GroundPlant.quantity 2
call EquipWeapon.ItemSlot.SetItemInfo sword 1
call SecondWeapon.ItemSlot.SetItemInfo bow 5
run 2
click tree
");
            RotateAround arms = Get<RotateAround>("roboProp");
            Assert.Equal("pick1", arms.action); // the right arm took the axe and swings
            printed += Play.Then("wait 3\nclick rock");
            Assert.Null(GameObject.Find("tree"));
            Assert.NotNull(GameObject.Find("nut(Clone)")); // a chop shook a coconut down
            Assert.Equal(new[] { 2, 1 }, new[] { Held("wood"), Held("coconut") });
            Assert.Equal("pick1", arms.action2); // the rock is on the left: the left arm took the pick
            printed += Play.Then("wait 3");
            Assert.Equal(new[] { 3, 1 }, new[] { Held("stone"), Held("iron") });
            Assert.Equal(200 - 2 * 0.6f, Get<energyLevel>("energy").currentE, 3);

            printed += Play.Then("press W 20\nrun 40");
            Assert.True(At("Robot").y > 0.3f);
            printed += Play.Then("press S 20\nrun 40\npress D 90\nrun 60");
            Assert.True(At("Robot").x > 1f);
            Assert.False(Get<BoxCollider>("sapling").enabled);
            Assert.True(At("leaf").y < -1f); // the sapling's leaf fell
            Assert.Null(GameObject.Find("bush"));
            Assert.NotNull(GameObject.Find("cut(Clone)"));
            Assert.Equal(2, Held("berry"));

            printed += Play.Then("press SwapWeapon");
            Assert.DoesNotContain("Exception", printed);
            Assert.Equal(("bow", 5), (Get<ItemSlot>("EquipWeapon").Name, Get<ItemSlot>("EquipWeapon").quantity));
            Assert.Equal(("sword", 1), (Get<ItemSlot>("SecondWeapon").Name, Get<ItemSlot>("SecondWeapon").quantity));
        }
        // Job 9: a pistol swapped in while the staff is still in the left hand takes its place and fires at once.
        [Fact]
        public void APistolSwappedInForTheStaffFiresAtOnce()
        {
            string printed = Play.Run(Surface() + MoveBlock + Play.Pistol("enemy") + @"
new staff
prefab staff
prefab Pistol
set roboProp.RotateAround.pistol @Pistol
set roboProp.RotateAround.StaffCollection[0].staffName orderstaff
set roboProp.RotateAround.StaffCollection[0].objStaff @staff
set lib.ItemLibrary.Items[7].ItemName orderstaff
set lib.ItemLibrary.Items[7].InventoryImage &orderstaff
set lib.ItemLibrary.Items[8].ItemName pistol
set lib.ItemLibrary.Items[8].InventoryImage &pistol
call EquipWeapon.ItemSlot.SetItemInfo orderstaff 1
call SecondWeapon.ItemSlot.SetItemInfo pistol 1
mouse -3,0
wait 0.2
press FireLaser");
            Assert.NotNull(GameObject.Find("staff(Clone)"));
            printed += Play.Then("press SwapWeapon\nwait 1\npress FireLaser");
            Assert.NotNull(GameObject.Find("Pistol(Clone)"));
            Assert.NotNull(GameObject.Find("Ball(Clone)"));
            Assert.DoesNotContain("Exception", printed);
        }
        // Job 10: a right click drives the robot to that x, the camera follows within its bounds; the iron and the wood
        // dragged from the inventory onto the rocket complete it, the robot drives in and the rocket flies to "spacePirates".
        [Fact]
        public void InTheSideViewTheRobotDrivesWhereClickedAndTheRepairedRocketLaunches()
        {
            string printed = Play.Run(Surface() + @"
new junk
add junk JunkyardDefault
set junk.JunkyardDefault.items iron wood
set junk.JunkyardDefault.amount 2 2
new mover
add mover Move2D
set mover.Move2D.Robo @Robot
set mover.Move2D.Wheel @Wheel
set mover.Move2D.Camera_m ""@Main Camera""
set mover.Move2D.EyeL @EyeL
set mover.Move2D.EyeR @EyeR
set mover.Move2D.Min_x -5
set mover.Move2D.Max_x 8
set mover.Move2D.Speed 2
set mover.Move2D.rSpeed 3
new rocket
pos rocket 11,0,0
add rocket BoxCollider2D
add rocket AudioSource
add rocket AddIngredient
new RoboHead rocket
pos RoboHead 11,1,0
new rocketFire rocket
set rocket.AddIngredient.move @mover
set rocket.AddIngredient.Robo @Robot
set rocket.AddIngredient.RoboHead @RoboHead
set rocket.AddIngredient.rocketFire @rocketFire
set rocket.AddIngredient.currentScene jkyd
set rocket.AddIngredient.ingred iron wood
set rocket.AddIngredient.quantitys 2 1
wait 1.2
click 4,0 1
run 30
");
            Assert.InRange(At("Robot").x, 0.5f, 3.9f);
            Assert.InRange(At("Main Camera").x, 0.5f, 3.9f);
            Assert.NotEqual(0f, GameObject.Find("Wheel").transform.eulerAngles.z); // the wheel turns
            printed += Play.Then("wait 3");
            Assert.Equal(4f, At("Robot").x, 3);
            Assert.Equal(4f, At("Main Camera").x, 3);
            printed += Play.Then("click 12,0 1\nwait 4");
            Assert.Equal(12f, At("Robot").x, 3);
            Assert.Equal(8f, At("Main Camera").x, 3); // Max_x

            printed += Play.Then("mouse -20,-20\ndown 0\nmouse 11,0\nup 0");
            AddIngredient rocket = Get<AddIngredient>("rocket");
            Assert.Equal(new[] { 0, 1 }, rocket.quantitys);
            Assert.False(rocket.metReq);
            Assert.Equal(0, Held("iron"));
            printed += Play.Then("mouse -17.9,-20\ndown 0\nmouse 11,0\nup 0\nwait 1");
            Assert.True(rocket.metReq);
            Assert.Equal(1, Held("wood")); // only what was still needed is taken
            Assert.Equal(11f, At("Robot").x, 3); // driven into the rocket
            Assert.DoesNotContain("[scene]", printed);
            printed += Play.Then("wait 3");
            Assert.Contains("[scene] spacePirates", printed);
            Assert.DoesNotContain("Exception", printed);
        }
        // Job 16: a crop grows through its sprites; a click drops nothing while it grows, and when ripe (empty hand, in reach)
        // drops its items into the inventory and starts again; a harvester drone takes a ripe crop away.
        [Fact]
        public void CropsGrowAreHarvestedByClickAndRegrowAndTheHarvesterTakesARipeOne()
        {
            string printed = Play.Run(Surface() + @"
new plot Folliage
new berryCrop plot
pos berryCrop 1,-0.5,0
set berryCrop.tag crop
add berryCrop SpriteRenderer
add berryCrop BoxCollider2D
add berryCrop CropGrow
set berryCrop.CropGrow.sprites &seed &sprout &bush &ripe
set berryCrop.CropGrow.max 10
set berryCrop.CropGrow.timeInterval 3
set berryCrop.CropGrow.CropName berry
add berryCrop harvestOnClick
set berryCrop.harvestOnClick.objName Berry
set berryCrop.harvestOnClick.ItemName berry
set berryCrop.harvestOnClick.quantity 3
new field Folliage
new corn field
pos corn 100,0,0
set corn.tag crop
add corn CropGrow
add corn SpriteRenderer
set corn.CropGrow.sprites &c0 &c1 &cripe
set corn.CropGrow.max 10
set corn.CropGrow.crnt 12
new beam
prefab beam
new harvester
pos harvester 103,3,0
add harvester HarvesterMove
set harvester.HarvesterMove.Light @beam
set harvester.HarvesterMove.Speed 1
new back harvester
add harvester/back SpriteRenderer
wait 2
");
            CropGrow crop = Get<CropGrow>("berryCrop");
            SpriteRenderer look = Get<SpriteRenderer>("berryCrop");
            Assert.Equal("sprout", look.sprite.name);
            printed += Play.Then("wait 10\nclick berryCrop\nwait 1");
            Assert.Equal("bush", look.sprite.name);
            Assert.Equal(0, Held("berry"));
            Assert.Equal("harvester", GameObject.Find("corn").transform.parent.name); // the drone lifts the ripe corn
            printed += Play.Then("wait 20");
            Assert.Equal("ripe", look.sprite.name);
            Assert.Null(GameObject.Find("corn"));
            printed += Play.Then("click berryCrop\nwait 2");
            Assert.Equal(3, Held("berry"));
            Assert.Equal(0f, crop.crnt);
            Assert.Null(look.sprite);
            printed += Play.Then("wait 40");
            Assert.Equal("sprout", look.sprite.name); // growing again

            // a spot that places a seedling for a wood: with none held it shows what it needs and stays
            printed += Play.Then(@"
new bubble
new Item bubble
add bubble/Item SpriteRenderer
prefab bubble
set note.notifyMessage.bubble @bubble
new seedling
prefab seedling
new spot Folliage
pos spot -2,-0.5,0
add spot BoxCollider2D
add spot harvestOnClick
set spot.harvestOnClick.objName wood
set spot.harvestOnClick.quantity -1
set spot.harvestOnClick.Dist -1
set spot.harvestOnClick.item @seedling
set spot.harvestOnClick.Replace @seedling
run 2
click spot
wait 1");
            Assert.NotNull(GameObject.Find("spot"));
            Assert.Null(GameObject.Find("seedling(Clone)"));
            Assert.DoesNotContain("Exception", printed);
        }
        // Job 17: by day the hive sends out its bees, they pollinate a flowering crop and bring honey home; at night they
        // stay in; taking honey (over 100) from the hive gives a honey jar and sends the bees to attack, unless smoked.
        const string Bees = @"
new Sun
add Sun Light
new TimeControl
add TimeControl timeOfDay
set TimeControl.timeOfDay.Directional @Sun
set TimeControl.timeOfDay.dayColors 0.2,0.2,0.4 1,1,0.9 1,0.8,0.6
set TimeControl.timeOfDay.Time 6
set TimeControl.timeOfDay.Rate 1000
new bee
add bee SpriteRenderer
add bee CircleCollider2D
add bee BeeMove
new flip bee
set bee.BeeMove.Rotate @bee/flip
new bowArm bee
add bee/bowArm AudioSource
add bee/bowArm BowFire
new arrow bee/bowArm
add bee/bowArm/arrow SpriteRenderer
add bee/bowArm/arrow shotArrow
new bow bee/bowArm
add bee/bowArm/bow SpriteRenderer
new rest bee/bowArm
new pulled bee/bowArm
pos bee/bowArm/pulled -1,0,0
set bee/bowArm.BowFire.arrow @bee/bowArm/arrow
set bee/bowArm.BowFire.bow @bee/bowArm/bow
set bee/bowArm.BowFire.orgn @bee/bowArm/rest
set bee/bowArm.BowFire.pulledBack @bee/bowArm/pulled
set bee/bowArm.BowFire.bowSprites &bow0 &bow1 &bow2 &bow3
prefab bee
new jar
prefab jar
new hive
pos hive 2,0.5,0
add hive SpriteRenderer
add hive BoxCollider2D
add hive beeHive
set hive.beeHive.Bee @bee
set hive.beeHive.HoneyObj @jar
set hive.beeHive.Population 2
set hive.beeHive.FaceSprite &hive0 &hive1 &hive2 &hive3 &hive4 &hive5 &hive6 &hive7 &hive8 &hive9
set hive.beeHive.acceptedCrop berry
new flower Folliage
pos flower 5,2,0
add flower SpriteRenderer
add flower CropGrow
set flower.CropGrow.sprites &f0 &f1 &f2
set flower.CropGrow.CropName berry
set flower.CropGrow.max 1000
wait 12
";

        [Fact]
        public void BeesPollinateAndBringHoneyAndDefendTheHiveUnlessSmoked()
        {
            string printed = Play.Run(Surface() + Bees);
            beeHive hive = Get<beeHive>("hive");
            Assert.Equal(0, hive.Population);
            Assert.Equal(2, GameObject.Find("Folliage").GetComponentsInChildren<BeeMove>().Length);
            printed += Play.Then("wait 40");
            Assert.True(Get<CropGrow>("flower").PolinationBonus > 0);
            Assert.True(hive.honey > 0.9f);

            printed += Play.Then("set TimeControl.timeOfDay.Time 0.5\nwait 25");
            Assert.Equal(2, hive.Population); // home for the night
            Assert.Empty(Object.FindObjectsOfType<BeeMove>());
            printed += Play.Then("set hive.beeHive.honey 150\nclick hive\nrun 30");
            Assert.Equal(50f, hive.honey);
            Assert.Equal(1, Count("jar(Clone)"));
            Assert.Equal(0, hive.Population); // the whole hive comes out
            Assert.All(Object.FindObjectsOfType<BeeMove>(), guard => Assert.True(guard.AttackMode));
            Assert.NotNull(GameObject.Find("arrow(Clone)")); // its bow shoots at the robot
            printed += Play.Then("wait 2\nset Stats.Consume.Smoke 5\nset hive.beeHive.honey 150\nclick hive\nrun 3");
            Assert.Equal(2, Count("jar(Clone)"));
            Assert.Equal(2, Object.FindObjectsOfType<BeeMove>().Length);
            // a bow whose arrow comes within 0.1 of its pull point in one step (a short draw, a slow frame) still shoots
            printed += Play.Then(@"
new archer
add archer AudioSource
add archer BowFire
new shaft archer
add archer/shaft SpriteRenderer
add archer/shaft shotArrow
new limb archer
add archer/limb SpriteRenderer
new drawn archer
pos archer/drawn -0.1,0,0
set archer.BowFire.arrow @archer/shaft
set archer.BowFire.bow @archer/limb
set archer.BowFire.orgn @archer/limb
set archer.BowFire.pulledBack @archer/drawn
set archer.BowFire.bowSprites &bow0 &bow1 &bow2 &bow3
set archer.BowFire.action load
run 3");
            Assert.Equal("fire", Get<BowFire>("archer").action);
            Assert.DoesNotContain("Exception", printed);
        }
        [Fact]
        public void BeesHandedToTheHiveWhileItsOwnAreOutFillItAndNoMore()
        {
            string printed = Play.Run(Surface() + Bees + "set TimeControl.timeOfDay.Time 0.5\nset mouse.MouseItem.ItemName bee\n"
                + "set mouse.MouseItem.quantity 9\nmouse 2,0.5\nrun 2\nup 0\nwait 25");
            Assert.Empty(Object.FindObjectsOfType<BeeMove>()); // the two out came home
            Assert.Equal(9, Get<beeHive>("hive").Population);
            Assert.DoesNotContain("Exception", printed);
        }
        // Job 24: the planet chosen on the select screen sets how fast the day goes; the hour, the sun and the robot's light,
        // the shadows and the night glow follow the time, and at the day's end time turns back.
        [Fact]
        public void TimeOfDayRunsAtTheChosenPlanetsRateAndTheClockLightsShadowsAndGlowFollow()
        {
            string printed = Play.Run("seed 7" + Play.Letters + @"
new files
add files LoadSpecific
new planet
add planet PlanetSelect
new info
add info CustomText
set info.CustomText.spritePrefab @Letter
new gen
add gen GenPlanet
set gen.GenPlanet.ct @info
new Planet
add Planet SpriteRenderer
new select
add select TestGen
set select.TestGen.gp @gen
set select.TestGen.ct @info
set select.TestGen.Planet @Planet
set select.TestGen.sprites &ww &gg &grass &rock &savanna
set select.TestGen.number 3
new goDown
pos goDown 3,-3,0
add goDown BoxCollider2D
add goDown GeneratePlanet
run 2
click goDown
" + Play.Letters + @"
new Body
new Sun
add Sun Light
new RoboLight
add RoboLight Light
new TimeControl
add TimeControl timeOfDay
set TimeControl.timeOfDay.Directional @Sun
set TimeControl.timeOfDay.Player @RoboLight
set TimeControl.timeOfDay.dayColors 0.1,0.1,0.3 1,1,0.9 1,0.7,0.5
set TimeControl.timeOfDay.Time 2
new clock
add clock CustomText
set clock.CustomText.spritePrefab @Letter
add clock timeClock
new shadow
pos shadow 2,0,0
add shadow SpriteRenderer
add shadow ShadowStrength
new glow
add glow SpriteRenderer
add glow brightNight
run 10
");
            Assert.Contains("[scene] block", printed);
            float rate = 20f / int.Parse(Object.FindObjectOfType<PlanetSelect>().ChosenPlanet.day);
            timeOfDay day = Get<timeOfDay>("TimeControl");
            Assert.Equal(rate, day.incr);
            Assert.Equal(new Color(0.1f, 0.1f, 0.3f), Get<Light>("Sun").color);
            Assert.Equal(0.2f, Get<Light>("RoboLight").color.r, 3);
            Assert.Equal("2", Get<CustomText>("clock").Text);
            Assert.Equal(2 / 7f, Get<SpriteRenderer>("shadow").color.a, 3);
            Assert.Equal(0.5f, Get<SpriteRenderer>("glow").color.a, 3);

            printed += Play.Then("wait 10");
            Assert.InRange((day.Time - 2) / rate, 9.5f, 10.5f);
            Assert.Equal(day.Time / 7, Get<SpriteRenderer>("shadow").color.a, 2);
            Assert.Equal(1 / day.Time, Get<SpriteRenderer>("glow").color.a, 2);

            printed += Play.Then("set TimeControl.timeOfDay.Time 9.99\nwait 3");
            Assert.Equal(-rate, day.incr); // the day's end: time turns back
            Assert.InRange(day.Time, 9.9f, 10f);
            Assert.Equal("9", Get<CustomText>("clock").Text);
            Assert.Equal(0.8f, Get<SpriteRenderer>("shadow").color.a, 3);
            Assert.True(Get<SpriteRenderer>("glow").color.a < 0.5f);
            Assert.True(Get<Light>("Sun").color.r > 0.1f); // turning to the day colour

            printed += Play.Then("new Imp\nprefab Imp\nnew Folliage\nset shadow.ShadowStrength.ChaosCreature @Imp\nset shadow.ShadowStrength.rand 0\n"
                + "set TimeControl.timeOfDay.Time 2.5\nwait 12");
            Assert.NotNull(GameObject.Find("Folliage/Imp(Clone)")); // at dusk a shadow by the robot brings a chaos creature
            Assert.DoesNotContain("Exception", printed);
        }
    }
}
