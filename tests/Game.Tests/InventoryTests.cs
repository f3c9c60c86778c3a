using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 11 and 12: pickups (magneticItem) into the inventory (InventorySquares, ItemSlot, MouseItem), eating (Consume),
    // levels (LvlButton), energy and the heart bar (energyLevel, shotHit, heartLevel).
    public class InventoryTests
    {
        // Text, the item library (stone, wood, apple, gin, death cap), the inventory (24 squares from 100,-10; slots 0-3 named
        // s0-s3 once running), the pickup prefab, the robot's Body at 50,0 and its stats, and a bush at 40,0 that drops 2 stone and 3 wood.
        static readonly string Scene = Play.Letters + Play.Info + Play.Items("stone", "wood", "apple", "gin", "mushroomdeathcap") + Play.Inventory("100,-10,0") + @"
set mouse.MouseItem.hold false
new Camera
add Camera Camera
new SoundFX
add SoundFX AudioSource
new Body
new Wheel Body
new Head Body
pos Body 50,0,0
new stat
prefab stat
new robot
pos robot 10,0,0
add robot BoxCollider2D
add robot Consume
set robot.Consume.ShowStat @stat
new alc robot
add robot/alc heartLevel
new shot robot
add robot/shot shotHit
new heart robot/shot
add robot/shot/heart heartLevel
set robot/shot/heart.heartLevel.Distance 5
new energy robot
add robot/energy energyLevel
add robot/energy SpriteRenderer
set robot.Consume.alc @robot/alc
new CodeSource
add CodeSource CodeSource
new bush
pos bush 40,0,0
add bush BoxCollider2D
add bush clickHarvest
set bush.clickHarvest.Dist 20
set bush.clickHarvest.ItemName stone wood
set bush.clickHarvest.quantity 2 3
mouse 30,30
run 2
set ""container/sq(Clone).name"" s0
set ""container/sq(Clone).name"" s1
set ""container/sq(Clone).name"" s2
set ""container/sq(Clone).name"" s3
";

        static InventorySquares Inventory() { return Object.FindObjectOfType<InventorySquares>(); }
        static ItemSlot Slot(int i) { return GameObject.Find("s" + i).GetComponent<ItemSlot>(); }
        /// <summary>
        /// Pickups still lying in the world, not yet in the inventory.
        /// </summary>
        static magneticItem[] Pickups() { return Object.FindObjectsOfType<magneticItem>(); }

        // A unit beside the Body dies and drops a pickup of one ITEM worth 30 xp.
        static string Pickup(string item)
        {
            // run 1 lets the unit start before it takes the lethal 100.
            return "new unit\npos unit 49,0,0\nadd unit UnitHealth\nset unit.UnitHealth.DropItems[0].ItemName " + item
                + "\nset unit.UnitHealth.DropItems[0].Experience 30\nrun 1\ncall unit.UnitHealth.DealDamage 100\n";
        }

        [Fact]
        public void HarvestDropsPickupsThatFlyIntoTheInventoryOnceTheBodyIsNear()
        {
            string printed = Play.Run(Scene + "click bush\nrun 5");
            Assert.Null(GameObject.Find("bush"));
            // Sprite names equal item names, as Play.Items gives each item an image named after
            // it.
            Assert.Equal(new[] { "stone", "wood" }, Pickups().Select(p => p.GetComponent<SpriteRenderer>().sprite.name).OrderBy(n => n));
            Assert.Equal(0, Inventory().TotalCount("stone")); // the body is 10 away, beyond Dist 7

            // This is 1 from the bush at 40, where the pickups lie.
            printed += Play.Then("pos Body 41,0,0\nwait 1");
            Assert.Empty(Pickups());
            // Stacks stay whole: the first item fills slot 0 and the next fills slot 1.
            Assert.Equal(("stone", 2), (Slot(0).Name, Slot(0).quantity));
            Assert.Equal(("wood", 3), (Slot(1).Name, Slot(1).quantity));
            Assert.DoesNotContain("Exception", printed);
        }

        [Fact]
        public void APickupGivesItsXpAndWaitsAtTheBodyWhileTheInventoryIsFull()
        {
            Play.Run(Scene + Pickup("stone") + "wait 1");
            Assert.Equal(1, Inventory().TotalCount("stone"));
            // The xp comes when the pickup enters the inventory.
            Assert.Equal(30, Object.FindObjectOfType<Consume>().xp);

            // Slots 0 to 23 each take one wood, so all 24 squares are used; the apple pickup has
            // nowhere to go, so it stays and gives no xp yet.
            Play.Then(string.Concat(Enumerable.Range(0, 24).Select(i => $"call container.InventorySquares.SetItem wood 1 {i}\n")) + Pickup("apple") + "wait 1");
            Assert.Single(Pickups());
            Assert.Equal(30, Object.FindObjectOfType<Consume>().xp);
            Assert.Equal(0, Inventory().TotalCount("apple"));

            // a pickup of wood and apple: the wood goes in once, the apple waits
            Play.Then("new pick\npos pick 50,0,0\nadd pick magneticItem\nset pick.magneticItem.ItemName wood apple\nset pick.magneticItem.quantity 1 1\nwait 1");
            // 24 + 1, because wood still fits onto a wood stack in a full inventory.
            Assert.Equal(25, Inventory().TotalCount("wood"));
        }

        [Fact]
        public void TheMouseMovesAStackToAnotherSlotAndRightClickSplitsOne()
        {
            // Squares sit 2.1 apart along the row from the corner at 100,-10: 102.1 is slot 1 and
            // 104.2 is slot 2. The left button carries the whole stone stack from slot 0 to slot
            // 2.
            Play.Run(Scene + "call container.InventorySquares.AddItem stone 2\ncall container.InventorySquares.AddItem wood 3\n"
                + "mouse 100,-10\nrun 2\ndown 0\nmouse 104.2,-10\nrun 2\nup 0\nrun 1");
            Assert.Equal(("empty", 0), (Slot(0).Name, Slot(0).quantity));
            Assert.Equal(("stone", 2), (Slot(2).Name, Slot(2).quantity));

            // The right button takes one of slot 1's three wood and lets it go on slot 0.
            Play.Then("mouse 102.1,-10\nrun 2\ndown 1\nmouse 100,-10\nrun 2\nup 1\nrun 1");
            Assert.Equal(("wood", 1), (Slot(0).Name, Slot(0).quantity));
            Assert.Equal(("wood", 2), (Slot(1).Name, Slot(1).quantity));
            Assert.Equal("empty", Object.FindObjectOfType<MouseItem>().ItemName);

            // a held item the library does not know, let go on the wood, stays with the robot; a slot set to its own item takes the new count
            string printed = Play.Then("set mouse.MouseItem.ItemName gem\nset mouse.MouseItem.quantity 3\nrun 2\nup 0\nrun 1\ncall s0.ItemSlot.SetItemSlot wood 4");
            // Summed over every gem pickup, so the check holds however the 3 are split.
            Assert.Equal(3, Pickups().Where(p => p.ItemName[0] == "gem").Sum(p => p.quantity[0]));
            Assert.Equal(("wood", 4), (Slot(0).Name, Slot(0).quantity));
            Assert.DoesNotContain("Exception", printed);
        }

        [Fact]
        public void EatingHealsLevelsSpendXpEnergyDrainsAndDamageShowsOnTheHeart()
        {
            // Three apples are dragged from slot 0 and let go over the robot at 10,0.
            string printed = Play.Run(Scene + "call container.InventorySquares.AddItem apple 3\nmouse 100,-10\nrun 2\ndown 0\nmouse 10,0\nrun 2\nup 0\nrun 1");
            shotHit shot = Object.FindObjectOfType<shotHit>();
            Assert.Equal(130f, shot.hp); // 100 + 10 for each of the three apples held
            Assert.Equal(0, Inventory().TotalCount("apple"));

            printed += Play.Then(@"
set robot.Consume.Levels[0].LvlName health
set robot.Consume.xp 200
new lvlHealth
pos lvlHealth 20,0,0
add lvlHealth SpriteRenderer
add lvlHealth BoxCollider2D
add lvlHealth AudioSource
add lvlHealth DisplayInfo
add lvlHealth LvlButton
set lvlHealth.LvlButton.LvlName health
new lvl lvlHealth
add lvlHealth/lvl CustomText
set lvlHealth/lvl.CustomText.spritePrefab @Letter
run 2
click lvlHealth");
            Consume consume = Object.FindObjectOfType<Consume>();
            Assert.Equal(2, consume.GetLevel("health"));
            Assert.Equal(80, consume.xp); // level 1 to 2 costs 120
            Assert.Equal(187.2f, shot.maxhp, 3);

            // DealDamage 40 takes hp from 130 to 90, while energy drains over the wait.
            printed += Play.Then("call robot/shot.shotHit.DealDamage 40 false\nwait 3");
            Assert.True(Object.FindObjectOfType<energyLevel>().currentE < 200);
            Assert.Equal(90f, shot.hp);
            // The heart's y is -0.4 - 2.1 + 2.1 × hp / maxhp; at 90 of 187.2 that is -2.5 + 1.01,
            // about -1.49.
            Assert.Equal(-0.4f - 2.1f + 2.1f * 90f / 187.2f, GameObject.Find("heart").transform.localPosition.y, 3);
            Assert.DoesNotContain("Exception", printed);
        }

        // Held ITEM (QT of it) let go over the robot.
        static string Eat(string item, int qt)
        {
            // The mouse starts at 30,30, over nothing, while the held item is set.
            return $"mouse 30,30\nrun 2\nset mouse.MouseItem.ItemName {item}\nset mouse.MouseItem.quantity {qt}\nmouse 10,0\nrun 2\nup 0\nrun 1\n";
        }

        // With health and energy full (no drain) a held drink or death cap is not taken and does nothing; eyes found by their
        // names open on a hit and close again.
        [Fact]
        public void AtFullHealthAndEnergyDrinkAndADeathCapStayInTheInventoryAndEyesFoundByNameBlinkBack()
        {
            string printed = Play.Run(Scene + @"
new robo_eye_BackL
add robo_eye_BackL SpriteRenderer
set robo_eye_BackL.SpriteRenderer.sprite &eye
new robo_eye_Back
add robo_eye_Back SpriteRenderer
set robot.Consume.open &open
set robot/energy.energyLevel.lossRate 0
set robot/shot.shotHit.hp 180
" + Eat("gin", 3) + Eat("mushroomdeathcap", 2));
            // No alcohol was taken, so the gin was not drunk.
            Assert.Equal(0f, Object.FindObjectOfType<Consume>().alcLevel);
            Assert.Equal(180f, Object.FindObjectOfType<shotHit>().hp);
            // The held gin and death caps went into the inventory.
            Assert.Equal((3, 2), (Inventory().TotalCount("gin"), Inventory().TotalCount("mushroomdeathcap")));

            printed += Play.Then("call robot/shot.shotHit.DealDamage 40 false\nwait 1");
            // After wait 1, BackL shows its own sprite again.
            Assert.Equal("eye", GameObject.Find("robo_eye_BackL").GetComponent<SpriteRenderer>().sprite.name);
            Assert.DoesNotContain("Exception", printed);
        }

        // The held item starts a row of fence where the mouse is, on the floor at 0,0 but not on the rock at 6,0.
        [Fact]
        public void ARowStartsOnlyWhereTheMouseIsOverTheFloor()
        {
            const string start = "call mouse.MouseItem.MakeWorldItem @fence @fence 0 true floor\n";
            // The floor at the origin is tagged floor; the rock at 6,0 is not.
            Play.Run(Scene + "new floor\nset floor.tag floor\nadd floor BoxCollider\nnew rock\npos rock 6,0,0\nadd rock BoxCollider\nnew fence\nprefab fence\n"
                + "mouse 0,0\nrun 1\n" + start + "mouse 6,0\nrun 1\n" + start);
            // There is one fence only, at x 0; the second call, over the rock, made none.
            Assert.Equal(new[] { 0f }, Object.FindObjectsOfType<Transform>().Where(t => t.name == "fence(Clone)").Select(t => t.position.x));
        }
    }
}
