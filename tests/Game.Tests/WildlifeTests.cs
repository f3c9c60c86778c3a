/*
 * Two facts build a shore scene from script with Play.Run and advance simulated time with
 * Play.Then, adding each step's output to one string. They check the world afterwards through
 * objects found by name: counts, positions and component fields. The first fact runs the whole
 * shore through a day, a kill, a long wait, a night and a stranded shark. The second uses a small
 * scene with one finch, one bush and a distant bat. Each fact ends by checking the collected
 * output for "Exception".
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 18: wildlife on a shore (land east of x=0.5, sea west of it), the robot's Body at the origin. Things on the
    // ground sit at z = 0.36385 y, the depth the movers (CpuMovement) give a step in y.
    public class WildlifeTests
    {
        // The sun and the clock, held at 8 in the morning.
        const string Day = @"
new sun
add sun Light
new TimeControl
add TimeControl timeOfDay
set TimeControl.timeOfDay.Directional @sun
set TimeControl.timeOfDay.dayColors 0.1,0.1,0.3 1,1,1 1,0.6,0.4
set TimeControl.timeOfDay.incr 0
set TimeControl.timeOfDay.Time 8
";

        /// <summary>
        /// Each grounded object follows the class's depth rule: the nut at y 2 gets z 0.73, the
        /// bush at y -2 gets -0.73 and the gull at y 6 gets 2.18. The den and the nest have Chance
        /// 1, so they always spawn. The shark starts at x -4, inside the sea.
        /// </summary>
        static readonly string Scene = "seed 5" + Play.Letters + Play.Items("batwing") + Play.Inventory("-20,-20,0") + @"
new CodeSource
add CodeSource CodeSource
new SoundFX
add SoundFX AudioSource
new Head
new Body
add Body shotHit
set Body.shotHit.hp 170
new heart Body
add Body/heart heartLevel
new alcohol Body
add Body/alcohol heartLevel
add Body Consume
set Body.Consume.alc @Body/alcohol
" + Day + @"
new Folliage
new ground
pos ground 50.5,0,1
set ground.tag floor
add ground BoxCollider
set ground.Transform.localScale 100,200,1
new sea
pos sea -9.75,0,1
set sea.tag ocean
add sea BoxCollider
set sea.Transform.localScale 20.5,200,1
new nutItem
add nutItem SpriteRenderer
add nutItem MagneticItemNature
prefab nutItem
new oak
prefab oak
new squirrel
add squirrel SpriteRenderer
add squirrel SquirrelMove
set squirrel.SquirrelMove.sprites &run1 &run2
set squirrel.SquirrelMove.idle &sit
set squirrel.SquirrelMove.Trees @oak
set squirrel.SquirrelMove.TreeNames acorn
set squirrel.SquirrelMove.zTree 0,0,-1
set squirrel.SquirrelMove.magnetic @nutItem
set squirrel.SquirrelMove.Speed 2
prefab squirrel
new den
pos den 5,0,0
add den SquirrelSpawner
set den.SquirrelSpawner.Squirrel @squirrel
set den.SquirrelSpawner.Chance 1
new nut
pos nut 9,2,0.73
add nut SquirrelGather
set nut.SquirrelGather.Plant acorn
new feather
prefab feather
new berryItem
add berryItem SpriteRenderer
add berryItem MagneticItemNature
prefab berryItem
new sapling
prefab sapling
new finch
add finch SpriteRenderer
add finch AudioSource
add finch FinchMove
set finch.FinchMove.sprites &fly1 &fly2
set finch.FinchMove.idle &perch
set finch.FinchMove.Feather @feather
set finch.FinchMove.MagnetItem @berryItem
set finch.FinchMove.Speed 2
set finch.FinchMove.DietPlants Berry
set finch.FinchMove.RePlants @sapling
set finch.FinchMove.zMove -0.5
prefab finch
new nest
pos nest 4,3,1.09
add nest SpawnAtLocation
set nest.SpawnAtLocation.Prefab @finch
set nest.SpawnAtLocation.Chance 1
new bush
pos bush 8,-2,-0.73
add bush SpriteRenderer
add bush CropGrow
set bush.CropGrow.sprites &seed &sprout &ripe
set bush.CropGrow.crnt 10
add bush harvestOnClick
set bush.harvestOnClick.quantity 1
new butterfly
pos butterfly 6,-1,-0.36
add butterfly SpriteRenderer
add butterfly Animator
add butterfly ButterflyMove
set butterfly.ButterflyMove.Speed 1
new gull
pos gull 0,6,2.18
add gull bird
set gull.bird.distance 5
set gull.bird.speed 2
new shark
pos shark -4,0,0
add shark SharkMovement
new fin shark
add shark/fin SpriteRenderer
new fireball
add fireball shotArrow
set fireball.shotArrow.shot true
set fireball.shotArrow.aim true
set fireball.shotArrow.hitsTag Player
prefab fireball
new bat
pos bat 2,1,0.36
add bat SpriteRenderer
add bat AudioSource
add bat UnitHealth
add bat BatMove
set bat.BatMove.Speed 0.3
set bat.BatMove.fireBall @fireball
new hook
pos hook 10,5,0
new lantern
pos lantern 11,3,0
add lantern HangBelow
set lantern.HangBelow.top @hook
set lantern.HangBelow.speed 2
run 2
";

        /// <summary>
        /// This matches exact names only, so spawned copies must be counted under their "(Clone)"
        /// names.
        /// </summary>
        static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }
        /// <summary>
        /// GameObject.Find returns one match, so this is only used for names that appear once in
        /// the scene.
        /// </summary>
        static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

        [Fact]
        public void AnimalsLiveByDayBiteShootAndDropAndTheDayOnesLeaveAtNight()
        {
            string output = Play.Run(Scene);
            // The gull's start is kept so the test can check that six seconds later it has moved
            // along x but kept its y.
            Vector3 gull = At("gull");
            output += Play.Then("wait 6");
            Assert.Equal(0, Count("shark")); // it bit the Body, swam off the sea and died
            Assert.True(GameObject.Find("Body").GetComponent<shotHit>().hp < 170);
            Assert.True(Count("fireball(Clone)") > 0);
            Assert.NotEqual(gull.x, At("gull").x);
            Assert.Equal(gull.y, At("gull").y);
            // The butterfly starts at (6,-1), about 2.2 from the bush at (8,-2), so a distance
            // under 2 shows that it moved towards the bush.
            Assert.True(Vector3.Distance(At("butterfly"), At("bush")) < 2); // it flies to the flower
            // The lantern hangs straight below the hook at its starting distance: that is √(1² +
            // 2²) ≈ 2.236, so it should be at about (10, 2.764, 0), within Near's 0.05.
            Assert.Equal(new Vector3(10, 5 - Vector3.Distance(new Vector3(11, 3, 0), new Vector3(10, 5, 0)), 0), At("lantern"), new Near());

            // 200 damage kills the bat, and the three-second wait lets its batwing reach the
            // inventory set up by Play.Inventory.
            output += Play.Then("call bat.UnitHealth.DealDamage 200\nwait 3");
            Assert.Equal(0, Count("bat"));
            Assert.Equal(1, Object.FindObjectOfType<InventorySquares>().TotalCount("batwing"));

            output += Play.Then("wait 50");
            // The squirrel's TreeNames "acorn" matches the nut's Plant "acorn", which is how one
            // oak clone can come from the one nut.
            Assert.True(Count("squirrel(Clone)") > 1);
            Assert.Equal(0, Count("nut"));
            Assert.Equal(1, Count("oak(Clone)"));
            Assert.True(Count("sapling(Clone)") > 0); // a finch ate the ripe berry bush and spread it
            // The bush started at stage 10, and a lower value shows that the finch ate it.
            Assert.True(GameObject.Find("bush").GetComponent<CropGrow>().crnt < 10);

            // At Time 2 it is night. Moving the Body to y 60 puts every day creature near the
            // origin more than 20 away.
            output += Play.Then("set TimeControl.timeOfDay.Time 2\npos Body 0,60,0\nwait 120"); // they go once 20 from the robot
            Assert.Equal(0, Count("squirrel(Clone)") + Count("finch(Clone)") + Count("butterfly"));

            // a shark over land dies: it turns over once, and back over the sea by the hurt robot it stays dead and sinks
            output += Play.Then("new dead\npos dead 3,60,0\nadd dead SharkMovement\nnew fin dead\nadd dead/fin SpriteRenderer\nrun 2");
            // flipX on the fin is the turn-over this dead shark shows over land.
            Assert.True(GameObject.Find("dead/fin").GetComponent<SpriteRenderer>().flipX);
            // At (-4,63) the shark is back over the sea and 5 from the Body at (0,60).
            output += Play.Then("pos dead -4,63,0\nwait 3");
            Assert.Equal(0, Count("dead"));
            Assert.DoesNotContain("Exception", output);
        }

        // A slow finch by day with one plant, a berry bush, in reach, and a bat far off the play area's centre (30,30).
        [Fact]
        public void AFinchSettlesOnThePlantItPickedAndAFarBatTurnsBack()
        {
            // This bush has no crnt set, and the finch at Speed 0.3 is slow, so the loop below may
            // need many seconds.
            string output = Play.Run(@"seed 3
new Body
new CodeSource
add CodeSource CodeSource
new mouse
add mouse MouseItem
" + Day + @"
new bush
pos bush 3,1,0
add bush SpriteRenderer
add bush CropGrow
set bush.CropGrow.sprites &seed &sprout &ripe
new finch
add finch SpriteRenderer
add finch AudioSource
add finch FinchMove
set finch.FinchMove.sprites &fly1 &fly2
set finch.FinchMove.idle &perch
set finch.FinchMove.Speed 0.3
new fireball
prefab fireball
new bat
pos bat 110,110,0
add bat SpriteRenderer
add bat AudioSource
add bat BatMove
set bat.BatMove.Speed 1
set bat.BatMove.fireBall @fireball
");
            FinchMove finch = Object.FindObjectOfType<FinchMove>();
            // The loop waits one second at a time, for at most 60 seconds, and stops as soon as
            // the finch reports "Plant".
            for (int i = 0; i < 60 && finch.status != "Plant"; i++)
                output += Play.Then("wait 1");
            Assert.Equal("Plant", finch.status);
            // Vector2 drops z, so only the flat distance from the bush counts.
            Assert.True(Vector2.Distance(At("finch"), At("bush")) < 0.1f);
            output += Play.Then("wait 30");
            // The start (110,110) is √(80² + 80²) ≈ 113.1 from (30,30).
            Assert.True(Vector2.Distance(At("bat"), new Vector2(30, 30)) < 100); // it set off 113 away
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Near lets Assert.Equal treat two positions as equal when they are less than 0.05 apart.
        /// </summary>
        class Near : System.Collections.Generic.IEqualityComparer<Vector3>
        {
            public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.05f; }
            /// <summary>
            /// A constant hash makes every Vector3 hash alike, so Equals alone decides; otherwise
            /// near but unequal positions could hash differently.
            /// </summary>
            public int GetHashCode(Vector3 v) { return 0; }
        }
    }
}
