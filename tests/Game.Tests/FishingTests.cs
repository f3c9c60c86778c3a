/*
 * Two tests script a robot beside a freshwater lake and cast by clicking the lake. They follow the
 * arm actions on RotateAround through the bite, the reel-in challenge and its end. Scene assembles
 * the shared script. Each test runs it through Play.Run, then issues clicks, mouse moves and waits
 * with Play.Then, reading the action, the bait quantity and counts of cloned objects after each
 * step.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 19: fishing (fishWater, ThrowLine, RotateAround's fishing arms, fishRotate, followMouseRotate, fishInfo, blink,
    // activeBobbing, expandAndFade) from a robot beside a freshwater tile, the rod allowed, three apples as bait.
    public class FishingTests
    {
        /// <summary>
        /// The script text is built in pieces because the robot's arms and both fishing lines
        /// repeat the same commands under different names.
        /// </summary>
        static string Scene()
        {
            var s = new StringBuilder("seed 3" + Play.Letters + Play.Items("apple") + Play.Inventory("-20,-20,0") + Play.Messages + @"
new SoundFX
add SoundFX AudioSource
new Head
new Body
add Body shotHit
new heart Body
add Body/heart heartLevel
new alcohol Body
add Body/alcohol heartLevel
add Body Consume
set Body.Consume.alc @Body/alcohol
set Body.Consume.Levels[0].LvlName fishing
set Body.Consume.Levels[0].Value 1
new equip
add equip equipInfo
new fishBox equip
add equip/fishBox CheckBox
new tick equip/fishBox
set equip/fishBox.CheckBox.CheckObj @equip/fishBox/tick
set equip.equipInfo.fish @equip/fishBox
new EquipWeapon
" + Play.Slot("EquipWeapon") + @"new poleUpgrade
new bait poleUpgrade
" + Play.Slot("poleUpgrade/bait") + @"set poleUpgrade/bait.ItemSlot.Name apple
set poleUpgrade/bait.ItemSlot.quantity 3
new trout
add trout fishInfo
set trout.fishInfo.ItemName trout
set trout.fishInfo.noticeName Trout!
set trout.fishInfo.maxRotate 360
set trout.fishInfo.diff 1
prefab trout
new shark
add shark fishInfo
set shark.fishInfo.ItemName shark
set shark.fishInfo.freshwater false
prefab shark
new challenge
add challenge fishRotate
add challenge BoxCollider2D
set challenge.Transform.localScale 10,10,1
new mouse challenge
add challenge/mouse SpriteRenderer
add challenge/mouse followMouseRotate
new fish challenge
new bait challenge
add challenge/bait SpriteRenderer
set challenge/mouse.followMouseRotate.Bait @challenge/bait
prefab challenge
new ring
add ring SpriteRenderer
add ring expandAndFade
prefab ring
new roboProp
pos roboProp 0,0,-2
add roboProp RotateAround
set roboProp.RotateAround.speed 2
new rod roboProp
add roboProp/rod SpriteRenderer
");
            // Each of the ten arms becomes a child of roboProp and is wired to the RotateAround
            // field of the same name.
            foreach (string n in new[] { "RightArm", "LeftArm", "Rfarm", "Lfarm", "Pick", "PickL", "axe", "axeL", "Fishing", "Fishing2" })
                s.Append($"new {n} roboProp\nset roboProp.RotateAround.{n} @roboProp/{n}\n");
            // The four point fields all refer to roboProp itself.
            foreach (string n in new[] { "Point", "Point2", "PointRight", "PointLeft" })
                s.Append($"set roboProp.RotateAround.{n} @roboProp\n");
            // Two lines are made: line with no bob suffix, blink object orange and left false, and
            // line2 with suffix 2, blink object orange1 and left true.
            foreach (var (line, bob, blink, left) in new[] { ("line", "", "orange", false), ("line2", "2", "orange1", true) })
            {
                // The child's name contains a space, as in line (1), so its path is quoted for the
                // script.
                string t = $"\"roboProp/{line}/{line} (1)\"";
                s.Append($"new {line} roboProp\nadd roboProp/{line} LineRenderer\nnew \"{line} (1)\" roboProp/{line}\nadd {t} LineRenderer\nadd {t} ThrowLine\n"
                    + $"set {t}.ThrowLine.Fish @trout @shark\nset {t}.ThrowLine.prefabChallenge @challenge\nset {t}.ThrowLine.spr @roboProp/rod\n"
                    + $"set {t}.ThrowLine.bend &bend\nset {t}.ThrowLine.straight &straight\nset {t}.ThrowLine.left {left.ToString().ToLower()}\n"
                    + $"new fishingbob{bob} roboProp\nnew activeBob{bob} roboProp\nadd roboProp/activeBob{bob} activeBobbing\n"
                    + $"set roboProp/activeBob{bob}.activeBobbing.waterRing @ring\nnew {blink} roboProp\nadd roboProp/{blink} blink\n");
            }
            // The lake sits at x 3.5, tagged water, and run 2 ends the shared script before either
            // test acts.
            s.Append("new lake\npos lake 3.5,0,0\nset lake.tag water\nadd lake BoxCollider\nadd lake fishWater\nadd lake ShowHook\nrun 2\n");
            return s.ToString();
        }

        static RotateAround Robot() { return GameObject.Find("roboProp").GetComponent<RotateAround>(); }
        /// <summary>
        /// Matches names exactly, so clones are counted by their (Clone) suffix.
        /// </summary>
        static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

        [Fact]
        public void ACastBitesAReelInUsesABaitAndTheFishKeptOnTheHookIsCaught()
        {
            string output = Play.Run(Scene() + "set shark.fishInfo.freshwater true\nset shark.fishInfo.planet ww\n"); // no PlanetSelect: the shark, kept to water worlds, is left out
            // Casting prints go fish, and one second in the arm action is fish4.
            string cast = Play.Then("click lake\nwait 1");
            Assert.Contains("go fish", cast);
            Assert.Equal("fish4", Robot().action);

            output += Play.Then("wait 8.2"); // the float blinks: a bite
            Assert.Equal("fishNone", Robot().action);
            output += Play.Then("click lake\nrun 3");
            Assert.Equal(1, Count("challenge(Clone)"));
            // Starting the challenge used one of the three apples in the bait slot.
            Assert.Equal(2, GameObject.Find("poleUpgrade/bait").GetComponent<ItemSlot>().quantity);

            string reel = Play.Then("mouse 0,3\nwait 8"); // the pointer stays on the fish
            Assert.Contains("trout", reel);
            Assert.Equal(1, Count("trout(Clone)"));
            Assert.Equal(0, Count("shark(Clone)"));
            Assert.Equal("Trout!", GameObject.Find("msg(Clone)/OnlyText").GetComponent<CustomText>().Text);
            Assert.Equal(0, Count("challenge(Clone)"));
            Assert.Equal("waiting", Robot().action);
            Assert.InRange(Count("ring(Clone)"), 1, 8); // rings come and fade away
            Assert.DoesNotContain("Exception", output + cast + reel);
        }

        [Fact]
        public void AClickAfterTheBiteCatchesNothingAndARightClickPutsTheArmBack()
        {
            Play.Run(Scene());
            // The click comes 11 seconds after the cast, later than the 9.2 seconds to the bite in
            // the test above, so no challenge opens and all three apples stay.
            Play.Then("click lake\nwait 11\nclick lake\nrun 5");
            Assert.Equal(0, Count("challenge(Clone)"));
            Assert.Equal(3, GameObject.Find("poleUpgrade/bait").GetComponent<ItemSlot>().quantity);
            Assert.Equal("fishNone", Robot().action);

            // The extra 1 clicks with the other button, which resets both action and action2 to
            // waiting.
            Play.Then("click lake 1\nrun 2");
            Assert.Equal("waiting", Robot().action);
            Assert.Equal("waiting", Robot().action2);
        }
    }
}
