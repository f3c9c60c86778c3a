/*
 * Builds combat scenes from Play scripts and checks hit points, unit health, status strings and
 * the objects that appear or vanish over simulated time. The Robot text is shared by several
 * tests, and Hp reads the hp of the scene's shotHit. Each test gathers the printed log from
 * Play.Run and every Play.Then and asserts at the end that it contains no Exception. The seed
 * commands fix the random wander and spawn choices, so positions and timings repeat between runs.
 * The dye test writes and reads SavedGames/tempSave/player.falData.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 21 (combat), 22 (dragon), 23 (tin guard and robot dye).
    public class CombatTests
    {
        /// <summary>
        /// Held as a const so it can be joined into scripts with other constant text.
        /// </summary>
        const string Letters = Play.Letters;

        // Aimed shots (shotArrow.aim) hit colliders on layer 9 and chaos arrows layer 8, the layers set in the game's scenes.
        // The robot: "Body" takes hits (tag Player) through shotHit, whose heart shows the hit points.
        const string Robot = @"
new SoundFX
add SoundFX AudioSource
new Head
new Body
set Body.tag Player
add Body BoxCollider
set Body.layer 9
add Body shotHit
new heart Body
add heart heartLevel
";

        /// <summary>
        /// Takes the first shotHit found, so a scene must hold exactly one for the value to mean
        /// the robot. With none, it throws.
        /// </summary>
        static float Hp() { return Object.FindObjectOfType<shotHit>().hp; }

        // Job 21: arrows kill a goblin through UnitHealth (damage numbers, item drops); a spinning shot chains another
        // goblin in place; a flintlock ball hits the robot; it heals to its maximum; at 0 hit points "died" loads.
        [Fact]
        public void ShotsDamageUnitsAndTheRobotUntilItDies()
        {
            // The Goblin starts at 60 and each arrow deals 40: the first leaves 20 and the second
            // kills it, giving two damage numbers and the bone drop. The Orc is moved after the
            // star's chain caught it, to show the chain pins it in place. The pistol fires at the
            // robot's Body, which carries the Player tag that Play.Pistol is given.
            string output = Play.Run(Letters + Robot + Play.Pistol("Player") + @"
pos Body -20,0,0
new DamageNum
add DamageNum CustomText
set DamageNum.CustomText.spritePrefab @Letter
prefab DamageNum
" + Play.Items("bone") + Play.Inventory("-20,-20,0") + @"
new Goblin
set Goblin.tag enemy
add Goblin BoxCollider
set Goblin.layer 9
add Goblin UnitHealth
set Goblin.UnitHealth.displayDamage true
set Goblin.UnitHealth.DamageInd @DamageNum
set Goblin.UnitHealth.cHealth 60
set Goblin.UnitHealth.DropItems[0].ItemName bone
set Goblin.UnitHealth.DropItems[0].Quantity 2
pos Goblin 3,0,0
new Arrow
add Arrow shotArrow
set Arrow.shotArrow.shot true
set Arrow.shotArrow.aim true
set Arrow.shotArrow.trg 1,0,0
set Arrow.shotArrow.Damage 40
set Arrow.shotArrow.hitsTag enemy
new Arrow2
add Arrow2 shotArrow
set Arrow2.shotArrow.shot true
set Arrow2.shotArrow.aim true
set Arrow2.shotArrow.trg 1,0,0
set Arrow2.shotArrow.Damage 40
set Arrow2.shotArrow.hitsTag enemy
pos Arrow2 -2,0,0
new Chain
add Chain chainObj
prefab Chain
new Orc
set Orc.tag enemy
add Orc BoxCollider
set Orc.layer 9
add Orc UnitHealth
pos Orc 3,3,0
new Star
add Star ShotSpin
set Star.ShotSpin.Damage 15
set Star.ShotSpin.hitsTag enemy
set Star.ShotSpin.trg 1,0,0
set Star.ShotSpin.Chain true
set Star.ShotSpin.DestroyObj @Chain
pos Star 0,3,0
pos Pistol -16,0,0
wait 1
pos Orc 6,6,0
run 1
call Pistol.FireFlintLock.Fire -0.37,0.1,0
wait 1");
            Assert.Null(GameObject.Find("Goblin"));
            GameObject[] numbers = Object.FindObjectsOfType<CustomText>().Where(t => t.name == "DamageNum(Clone)").Select(t => t.gameObject).ToArray();
            Assert.Equal(2, numbers.Length);
            // Damage is drawn digit by digit, so 40 shows as the letter sprites "4" and "0".
            Assert.Equal(new[] { "4", "0" }, numbers[0].GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name));
            // Quantity 2 becomes two separate bone items.
            Assert.Equal(2, Object.FindObjectsOfType<magneticItem>().Count(m => m.ItemName[0] == "bone"));
            // The Orc's cHealth is not set in the script, so 85 is its starting value less the
            // star's 15.
            Assert.Equal(85, GameObject.Find("Orc").GetComponent<UnitHealth>().cHealth);
            Assert.Equal(new Vector3(3, 3, 0), GameObject.Find("Orc").transform.position); // held by the chain
            // One flintlock ball leaves the robot at 70.
            Assert.Equal(70, Hp());

            // a sword turned to face back (y 180) strikes a troll that steps in front of it a frame later
            output += Play.Then("new Sword\nnew tip Sword\nnew mid Sword\nnew hilt Sword\npos Sword 10,10,0\nset Sword.Transform.eulerAngles 0,180,0\n"
                + "add Sword SwingSword\nset Sword.SwingSword.hitsTag enemy\nset Sword.SwingSword.Damage 20\nrun 1\n"
                + "new Troll\nset Troll.tag enemy\nadd Troll BoxCollider\nadd Troll UnitHealth\nset Troll.UnitHealth.cHealth 60\npos Troll 10,10,0\nrun 1");
            // The troll's 60 less the sword's 20 leaves 40.
            Assert.Equal(40, GameObject.Find("Troll").GetComponent<UnitHealth>().cHealth);

            output += Play.Then("call Body.shotHit.Heal 200\nrun 1");
            // Healing by 200 from 70 stops at the maximum, 180.
            Assert.Equal(180, Hp());
            output += Play.Then("call Body.shotHit.DealDamage 180\nrun 1\nscene");
            // The "scene" command prints the loaded scene's name, so the log shows that reaching 0
            // hp loaded "died".
            Assert.Contains("[scene] died", output);
            Assert.DoesNotContain("Exception", output);
        }

        // Job 21: at night a spawner brings a chaos creature; it comes to the robot and shoots chaos arrows; a lit
        // lamp near it kills it; day makes the spawner count one more, the next night brings it, the day kills it.
        [Fact]
        public void ChaosCreaturesComeAtNightShootAndDieInLightOrDay()
        {
            // The Time values 2 and 6 set night and day for the spawner and creature while incr 0
            // holds the clock still. The robot's hitbox sits on layer 8 so chaos arrows can hit
            // it. The Lamp starts dark so the creature survives until it is lit.
            string output = Play.Run(@"
seed 5
new Sun
add Sun Light
pos Sun 0,50,-100
new TimeControl
add TimeControl timeOfDay
set TimeControl.timeOfDay.Directional @Sun
set TimeControl.timeOfDay.dayColors 1,1,1 0.2,0.2,0.4 0.8,0.8,0.8
set TimeControl.timeOfDay.Time 2
set TimeControl.timeOfDay.incr 0
new SoundFX
add SoundFX AudioSource
new Head
new roboProp
add roboProp shotHit
new heart roboProp
add heart heartLevel
new hitbox roboProp
set hitbox.tag Player
add hitbox BoxCollider
set hitbox.layer 8
pos hitbox 0,0,1.5
new Lamp
add Lamp Light
set Lamp.Light.intensity 0
new Folliage
new ChaosArrow
add ChaosArrow AudioSource
new ahead ChaosArrow
add ahead SpriteRenderer
new abody ChaosArrow
add abody SpriteRenderer
add ChaosArrow chaosArrow
set ChaosArrow.chaosArrow.aHead &h0 &h1 &h2
set ChaosArrow.chaosArrow.aBody &b0 &b1
set ChaosArrow.chaosArrow.head @ahead
set ChaosArrow.chaosArrow.body @abody
set ChaosArrow.chaosArrow.Damage 12
set ChaosArrow.chaosArrow.hitsTag Player
prefab ChaosArrow
new Chaos
add Chaos SpriteRenderer
new chaoscreatureeye Chaos
add chaoscreatureeye SpriteRenderer
add Chaos ChaosCreature
set Chaos.ChaosCreature.Arrow @ChaosArrow
set Chaos.ChaosCreature.move &m0 &m1 &m2
prefab Chaos
new Spawner
add Spawner spawnChaos
set Spawner.spawnChaos.Creature @Chaos
set Spawner.spawnChaos.number 1
set Spawner.spawnChaos.timeInterval 1
pos Spawner 3,0,0
wait 2.6");
            // A spawned creature is placed under Folliage, so its child count is the number of
            // live creatures.
            Assert.Equal(1, GameObject.Find("Folliage").transform.childCount);
            // The spawner's number drops from 1 to 0 once its creature has come.
            Assert.Equal(0, GameObject.Find("Spawner").GetComponent<spawnChaos>().number);
            output += Play.Then("wait 5");
            // Five seconds are enough for chaos arrows to reach the robot.
            Assert.True(Object.FindObjectOfType<shotHit>().hp < 100);
            output += Play.Then("set Lamp.Light.intensity 1\nwait 6");
            Assert.Equal(0, GameObject.Find("Folliage").transform.childCount);

            // 1.5 s of day raises the spawner's count, and 1.5 s of night after that spawns the
            // creature.
            output += Play.Then("set Lamp.Light.intensity 0\nset TimeControl.timeOfDay.Time 6\nwait 1.5\nset TimeControl.timeOfDay.Time 2\nwait 1.5");
            Assert.Equal(1, GameObject.Find("Folliage").transform.childCount);
            output += Play.Then("set TimeControl.timeOfDay.Time 6\nwait 4");
            // Four seconds of day remove it again.
            Assert.Equal(0, GameObject.Find("Folliage").transform.childCount);
            Assert.DoesNotContain("Exception", output);
        }

        // Job 22: the robot bumps the egg: it cracks and brings the dragon, which flies in to its target, then
        // wanders and fires fireballs at the robot.
        [Fact]
        public void EggCracksAndTheDragonFliesInAndFires()
        {
            // The robot's hp is raised to 1000 so the fireballs cannot kill it during the long
            // waits. The egg lies 8 units below the dragon's target and leash at 0,4,0.
            string output = Play.Run(Robot + @"
seed 6
set Body.shotHit.hp 1000
set Body.shotHit.maxhp 1000
pos Body 0,-3,0
new Fireball
add Fireball shotArrow
set Fireball.shotArrow.aim true
set Fireball.shotArrow.shot true
set Fireball.shotArrow.hitsTag Player
set Fireball.shotArrow.Damage 10
prefab Fireball
new Dragon
add Dragon SpriteRenderer
add Dragon AudioSource
new face Dragon
add face AudioSource
new face2 Dragon
add face2 AudioSource
add Dragon DragonMove
set Dragon.DragonMove.AttackObj @Fireball
set Dragon.DragonMove.clips &roar &flap
set Dragon.DragonMove.face @face
set Dragon.DragonMove.face2 @face2
set Dragon.DragonMove.Target 0,4,0
set Dragon.DragonMove.Leash 0,4,0
prefab Dragon
new Egg
set Egg.tag dragonegg
add Egg BoxCollider
new shell Egg
add shell SpriteRenderer
add shell AudioSource
add shell CrackEgg
set shell.CrackEgg.Cracks &crack1 &crack2 &crack3
set shell.CrackEgg.dragon @Dragon
pos Egg 0,-8,0
run 1
call shell.CrackEgg.Crack
run 8");
            // Eight seconds after the first Crack call, only the first crack sprite shows.
            Assert.Equal("crack1", GameObject.Find("shell").GetComponent<SpriteRenderer>().sprite.name);
            output += Play.Then("run 30");
            Assert.Null(GameObject.Find("Egg"));
            DragonMove dragon = Object.FindObjectOfType<DragonMove>();
            // Once the egg is gone the dragon is still in its Spawn state, below 0 and rising.
            Assert.Equal("Spawn", dragon.status);
            Assert.True(dragon.transform.position.y < 0); // on its way up from the egg

            output += Play.Then("wait 11");
            Assert.Equal("Move", dragon.status);
            // After 11 more seconds it is in Move within 2 units of its target.
            Assert.True(Vector3.Distance(dragon.transform.position, new Vector3(0, 4, 0)) < 2);
            Assert.True(Hp() < 1000); // fireballs hit the robot
            output += Play.Then("wait 8");
            Assert.NotEqual(new Vector3(0, 4, 0), dragon.Target); // a new wander target every 4 s
            output += Play.Then("pos Dragon(Clone) 0,24,0\nwait 12");
            // Moved to y 24, it is 20 from its leash at y 4, beyond the 16 limit, so it must head
            // back down.
            Assert.True(dragon.transform.position.y < 23.5f); // past 16 from its leash it flies back
            Assert.DoesNotContain("Exception", output);
        }

        // Job 22: the dragon scene starts 5.2 s after both clocks have struck 0, while both still read 0; the health
        // bar follows the dragon's UnitHealth and, once it is dead, takes the ring spawner away with it.
        [Fact]
        public void DragonSceneStartsAfterBothClocksStrikeZero()
        {
            // Every capital N is replaced by the clock's number, which gives ClockN, SwordN,
            // WeightN and CurlN unique names. The template has no other capital N.
            string clock = @"
new ClockN
add ClockN BoxCollider
add ClockN AudioSource
new SwordN
new WeightN
new CurlN ClockN
add ClockN swinggClock
set ClockN.swinggClock.Sword @SwordN
set ClockN.swinggClock.CurlWeight @WeightN
set ClockN.swinggClock.CurlPos @CurlN
set ClockN.swinggClock.angles 0,0,0 0,0,90 0,0,180 0,0,270
set ClockN.swinggClock.tick &tick
set ClockN.swinggClock.bell &bell
";
            string output = Play.Run(Robot + clock.Replace("N", "1") + clock.Replace("N", "2") + @"
seed 8
new Camera
pos Camera 0,0,-10
new Floor
set Floor.tag floor
add Floor BoxCollider
set Floor.BoxCollider.size 60,60,1
pos Floor 0,0,5
new Dragon
add Dragon SpriteRenderer
add Dragon AudioSource
add Dragon UnitHealth
set Dragon.UnitHealth.cHealth 400
set Dragon.UnitHealth.maxHealth 400
add Dragon DragonMove
set Dragon.DragonMove.clips &roar &flap
prefab Dragon
new Imp
prefab Imp
new Ring
new soul Ring
add soul SpriteRenderer
new circle Ring
add circle SpriteRenderer
add circle CircleProgress
set circle.CircleProgress.Progress &p0 &p1 &p2 &p3
add Ring SpawnRing
set Ring.SpawnRing.progress @circle
set Ring.SpawnRing.Creature @Imp
prefab Ring
new Spawner
add Spawner SpawnMany
set Spawner.SpawnMany.Locations 3,3,0 -3,3,0
set Spawner.SpawnMany.SpawnCircles @Ring
prefab Spawner
new Health
new bar Health
add Health HealthBar
set Health.HealthBar.show @bar
prefab Health
new Land
pos Land 0,2,0
pos Clock1 -6,3,0
pos Clock2 6,3,0
new Trigger
add Trigger DragonSceneTrigger
set Trigger.DragonSceneTrigger.clock1 @Clock1
set Trigger.DragonSceneTrigger.clock2 @Clock2
set Trigger.DragonSceneTrigger.Dragon @Dragon
set Trigger.DragonSceneTrigger.SmallSpawner @Spawner
set Trigger.DragonSceneTrigger.Health @Health
set Trigger.DragonSceneTrigger.landDragon @Land
run 1
click Clock1
click Clock1
click Clock2
click Clock2
wait 5");
            // Each clock was clicked twice, and after 5 s both still read 0 with Sword1 unrotated,
            // but no dragon has come yet.
            Assert.Equal(0, GameObject.Find("Clock1").GetComponent<swinggClock>().i);
            Assert.Equal(0, GameObject.Find("Clock2").GetComponent<swinggClock>().i);
            Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Sword1").transform.eulerAngles);
            Assert.Null(GameObject.Find("Dragon(Clone)"));
            output += Play.Then("wait 0.5");
            Assert.Equal(0, GameObject.Find("Clock1").GetComponent<swinggClock>().i);
            // The dragon appears in the next half second while the clocks still read 0.
            Assert.NotNull(GameObject.Find("Dragon(Clone)"));

            output += Play.Then("wait 18");
            Assert.Equal(1, GameObject.Find("Clock1").GetComponent<swinggClock>().i);
            Assert.NotNull(GameObject.Find("Dragon(Clone)"));
            // The dragon's leash is moved to the Land object at 0,2,0, and the small spawner has
            // come.
            Assert.Equal(new Vector3(0, 2, 0), GameObject.Find("Dragon(Clone)").GetComponent<DragonMove>().Leash);
            Assert.NotNull(GameObject.Find("Spawner(Clone)"));

            output += Play.Then("call Dragon(Clone).UnitHealth.DealDamage 100\nwait 0.4");
            // 100 damage out of 400 leaves 300, and 300 / 400 = 0.75 is the bar's scale.
            Assert.Equal(0.75f, GameObject.Find("Health(Clone)/bar").transform.localScale.x);
            output += Play.Then("wait 1\ncall Dragon(Clone).UnitHealth.DealDamage 300\nwait 0.5");
            // The last 300 damage kills the dragon, which removes the bar and the spawner.
            Assert.Null(GameObject.Find("Health(Clone)"));
            Assert.Null(GameObject.Find("Spawner(Clone)"));
            Assert.NotNull(GameObject.Find("Ring(Clone)")); // a ring brought before the end spawns its creature
            output += Play.Then("wait 10");
            // The ring brought earlier spawns its Imp within 10 s.
            Assert.NotNull(GameObject.Find("Imp(Clone)"));
            Assert.DoesNotContain("Exception", output);
        }

        // Job 23: out of fuel the tin guard sleeps; coal given with the mouse fuels it and it patrols; held dyes
        // colour its parts one by one, seven to a round, and its save line keeps them (decimal points in any locale);
        // it draws its pistol and shoots an enemy near it; its fuel runs out and it sleeps again.
        [Fact]
        public void TinGuardTakesFuelAndDyesPatrolsAndShootsEnemies()
        {
            // The mouse holds four coal for the first click. Flame's height shows fuel, and the
            // dye lists pair dyered with red and dyeblue with blue by position.
            string output = Play.Run("seed 9" + Letters + Play.Pistol("enemy") + Play.Messages + Play.Items() + Play.Mouse + @"
set mouse.MouseItem.ItemName coal
set mouse.MouseItem.quantity 4
new Body
pos Body 30,30,0
new TinGuard
add TinGuard BoxCollider
new Head TinGuard
add Head SpriteRenderer
new EyeClosed TinGuard
add EyeClosed SpriteRenderer
new EyeOpen TinGuard
new EyeBall TinGuard
new Hat TinGuard
add Hat SpriteRenderer
new Vest TinGuard
add Vest SpriteRenderer
new Pocket TinGuard
add Pocket SpriteRenderer
new Tie TinGuard
add Tie SpriteRenderer
new Bow TinGuard
add Bow SpriteRenderer
new Flame TinGuard
add TinGuard CustomizeTinGuard
set TinGuard.CustomizeTinGuard.Head @TinGuard/Head
set TinGuard.CustomizeTinGuard.EyeClosed @EyeClosed
set TinGuard.CustomizeTinGuard.EyeOpen @EyeOpen
set TinGuard.CustomizeTinGuard.EyeBall @EyeBall
set TinGuard.CustomizeTinGuard.Hat @Hat
set TinGuard.CustomizeTinGuard.Vest @Vest
set TinGuard.CustomizeTinGuard.Pocket @Pocket
set TinGuard.CustomizeTinGuard.Tie @Tie
set TinGuard.CustomizeTinGuard.Bow @Bow
set TinGuard.CustomizeTinGuard.Flame @TinGuard/Flame
set TinGuard.CustomizeTinGuard.Weapon @Pistol
set TinGuard.CustomizeTinGuard.pstL -0.4,0,0
set TinGuard.CustomizeTinGuard.pstR 0.4,0,0
set TinGuard.CustomizeTinGuard.FuelName coal wood
set TinGuard.CustomizeTinGuard.Dye dyered dyeblue
set TinGuard.CustomizeTinGuard.dyeColor 1,0,0 0,0,1
add TinGuard MoveTinGuard
pos TinGuard 2,0,0
run 5");
            MoveTinGuard guard = GameObject.Find("TinGuard").GetComponent<MoveTinGuard>();
            // After 5 s with no fuel the guard is in NoFuel.
            Assert.Equal("NoFuel", guard.status);
            output += Play.Then("click TinGuard");
            Assert.Equal(12, guard.Fuel); // 4 coal, 3 each
            Assert.Equal("Move", guard.status);
            // Fuel lowers the flame to -0.12, and it goes back to 0 when the fuel is gone.
            Assert.Equal(-0.12f, GameObject.Find("TinGuard/Flame").transform.localPosition.y, 3);
            Assert.Equal("Fuel Accepted! ", GameObject.Find("OnlyText").GetComponent<CustomText>().Text);

            // Two blue dyes colour the first two parts, Head then Vest, while Hat stays white. The
            // save line records them as dyeblue:h and dyeblue:v.
            output += Play.Then("set mouse.MouseItem.ItemName dyeblue\nset mouse.MouseItem.quantity 2\nclick TinGuard\nclick TinGuard\nwait 1");
            Assert.Equal(new Color(0, 0, 1), GameObject.Find("TinGuard/Head").GetComponent<SpriteRenderer>().color);
            Assert.Equal(new Color(0, 0, 1), GameObject.Find("Vest").GetComponent<SpriteRenderer>().color);
            Assert.Equal(Color.white, GameObject.Find("Hat").GetComponent<SpriteRenderer>().color);
            Assert.NotEqual(new Vector3(2, 0, 0), guard.transform.position); // it patrols
            Assert.EndsWith("dyeblue:h,dyeblue:v,\r\n", guard.GetSave());
            output += Play.Then("set mouse.MouseItem.ItemName dyered\nset mouse.MouseItem.quantity 6\n" + string.Concat(Enumerable.Repeat("click TinGuard\n", 6)));
            // The six red dyes fill parts three to seven, EyeClosed among them, and the eighth
            // goes back to Head.
            Assert.Equal(new Color(1, 0, 0), GameObject.Find("EyeClosed").GetComponent<SpriteRenderer>().color);
            Assert.Equal(new Color(1, 0, 0), GameObject.Find("TinGuard/Head").GetComponent<SpriteRenderer>().color); // the eighth dye starts again at the head
            // Patrol gets fractional values so the save below must write decimal points.
            output += Play.Then("set TinGuard.MoveTinGuard.Patrol 1.5,2.25,0");
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // Under de-DE the culture's decimal separator is a comma. The finally restores the
            // culture so other code in the process is not affected.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            string save;
            try { save = guard.GetSave(); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Contains("\r\n1.5,2.25,0\r\n", save);

            // The goblin is placed 4 units to the guard's right, and x is written in the invariant
            // culture so the script reads a decimal point.
            output += Play.Then("new Goblin\nset Goblin.tag enemy\nadd Goblin BoxCollider\nset Goblin.layer 9\nadd Goblin UnitHealth\npos Goblin " +
                (guard.transform.position.x + 4).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0,0\nwait 14");
            Assert.Equal("Attack", guard.status);
            Assert.True(GameObject.Find("Goblin").GetComponent<UnitHealth>().cHealth <= 40); // two or more balls

            // Setting Fuel to 0 puts it back in NoFuel within 6 s.
            output += Play.Then("set TinGuard.MoveTinGuard.Fuel 0\nwait 6");
            Assert.Equal("NoFuel", guard.status);
            Assert.Equal(0, GameObject.Find("TinGuard/Flame").transform.localPosition.y, 3);
            // The guard is moved to y 21, refuelled and set to Move by hand, and after 12 s it has
            // come back below 20.5.
            output += Play.Then("pos TinGuard 2,21,0\nset TinGuard.MoveTinGuard.Fuel 10\nset TinGuard.MoveTinGuard.status Move\nwait 12");
            Assert.True(guard.transform.position.y < 20.5f); // past its leash it walks back to its patrol point
            Assert.DoesNotContain("Exception", output);
        }

        // Job 23: the robot's four dyeable parts take a held dye on a click (a part also dyes the parts it names and
        // its "r_fore_arm"); SaveLoad writes the dyes into the player file and a new scene loads them back.
        [Fact]
        public void RobotDyesAreSavedAndLoadedBack()
        {
            // P becomes Body, Head, Tie or Arm. The template has no other capital P, so only the
            // names change.
            string part = @"
new colorP robot
add colorP SpriteRenderer
add colorP BoxCollider
add colorP ChangeColor
set colorP.ChangeColor.color 1,0.8,0 0,0,1 1,0,0 1,1,0 0.5,0,0.5 0.8,0.8,0.8 0,1,0 0.7,0.4,0.2
";
            // BX becomes the box name and N its index, so the five CheckBoxes get the ticks tick0
            // to tick4 for equipInfo.
            string box = "new BX\nnew tickN BX\nadd BX CheckBox\nset BX.CheckBox.CheckObj @tickN\n";
            // The same text builds the scene twice: at the start and again after SwapScenes, so
            // the second build starts with undyed parts.
            string scene = Letters + @"
new load
add load LoadSpecific
new planet
add planet PlanetSelect
new SoundFX
add SoundFX AudioSource
new SceneContainer
new Sun
add Sun Light
new TimeControl
add TimeControl timeOfDay
set TimeControl.timeOfDay.Directional @Sun
set TimeControl.timeOfDay.dayColors 1,1,1 0.2,0.2,0.4 0.8,0.8,0.8
set TimeControl.timeOfDay.incr 0
" + Play.Items() + Play.Inventory("-20,-20,0") + Play.Stats + @"
new Head
" + string.Concat(new[] { "axe", "pick", "fish", "wheel", "weapon" }.Select((b, i) => box.Replace("BX", b + "Box").Replace("N", i.ToString())))
  + string.Concat(new[] { "slot1", "slot2", "slot3" }.Select(n => "new " + n + "\n" + Play.Slot(n))) + @"
new equip
add equip equipInfo
set equip.equipInfo.axe @axeBox
set equip.equipInfo.pick @pickBox
set equip.equipInfo.fish @fishBox
set equip.equipInfo.wheel @wheelBox
set equip.equipInfo.weapon @weaponBox
set equip.equipInfo.weaponEq @slot1
set equip.equipInfo.secondWep @slot2
set equip.equipInfo.fishEq @slot3
new robot
" + part.Replace("P", "Body") + "set colorBody.ChangeColor.spr lid\nnew lid robot\nadd lid SpriteRenderer\n"
  + part.Replace("P", "Head") + "pos colorHead 0,2,0\n" + part.Replace("P", "Tie") + "pos colorTie 0,-2,0\n"
  + part.Replace("P", "Arm") + "pos colorArm 3,0,0\nnew r_fore_arm colorArm\nadd r_fore_arm SpriteRenderer\n" + @"
new save
add save SaveLoad
run 1
";
            // Blue goes on colorBody, whose spr names lid, and red goes on colorArm, which has an
            // r_fore_arm child.
            string output = Play.Run(scene + @"
set mouse.MouseItem.ItemName dyeblue
set mouse.MouseItem.quantity 1
click colorBody
set mouse.MouseItem.ItemName dyered
set mouse.MouseItem.quantity 1
click colorArm");
            Assert.Equal(new Color(0, 0, 1), GameObject.Find("lid").GetComponent<SpriteRenderer>().color);
            Assert.Equal(new Color(1, 0, 0), GameObject.Find("r_fore_arm").GetComponent<SpriteRenderer>().color);
            Assert.Equal(0, GameObject.Find("mouse").GetComponent<MouseItem>().quantity);

            // The player file is saved before the scene swap, and the rebuilt lid starts white, so
            // any colour after loading comes from the file.
            output += Play.Then("call save.SaveLoad.SavePlayerInfo\ncall save.SaveLoad.SwapScenes Planet false\nrun 1\n" + scene);
            Assert.Equal(Color.white, GameObject.Find("lid").GetComponent<SpriteRenderer>().color);
            // LoadPlayerInfo restores the body and arm dyes, and the head stays white.
            output += Play.Then("call save.SaveLoad.LoadPlayerInfo\nrun 1");
            Assert.Equal(new Color(0, 0, 1), GameObject.Find("colorBody").GetComponent<SpriteRenderer>().color);
            Assert.Equal(new Color(0, 0, 1), GameObject.Find("lid").GetComponent<SpriteRenderer>().color);
            Assert.Equal(new Color(1, 0, 0), GameObject.Find("r_fore_arm").GetComponent<SpriteRenderer>().color);
            Assert.Equal(Color.white, GameObject.Find("colorHead").GetComponent<SpriteRenderer>().color);
            // The file holds the four dyes in Body, Head, Tie, Arm order, with none for undyed
            // parts.
            Assert.Contains("\r\ndyeblue\r\nnone\r\nnone\r\ndyered\r\n", File.ReadAllText("SavedGames/tempSave/player.falData"));
            Assert.DoesNotContain("Exception", output);
        }
    }
}
