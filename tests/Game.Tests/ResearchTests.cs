/*
 * Builds the shared Scene through Play's script runner, adds the Node or a TechProgress setup,
 * drives it with clicks, mouse moves and frame runs, and then checks the components it finds. The
 * helpers read back the research flags, the stone held across inventory squares, the robot's xp
 * and the texts of spawned message bubbles. Play.Run starts a new engine and working folder, and
 * Play.Then continues in that same scene. Each test therefore calls Run before any Then, and a
 * second Run would drop the scene built so far.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 13: research (researchStatus on "ScienceMenu", ScienceMenuResearch nodes, TechProgress fed through Research, SaveLoad's science file).
    public class ResearchTests
    {
        // Text, messages, the inventory (24 squares, holding the mouse item), the robot's stats, CodeSource and
        // researchStatus with Fire done, Smelting and Rocketry not.
        static readonly string Scene = Play.Letters + Play.Items() + Play.Messages + Play.Inventory("100,-10,0") + Play.Stats + @"
new Camera
add Camera Camera
new bubble
new Item bubble
add bubble/Item SpriteRenderer
new circle bubble
add bubble/circle SpriteRenderer
add bubble/circle CircleProgress
set bubble/circle.CircleProgress.Progress &p0 &p1 &p2 &p3
prefab bubble
set note.notifyMessage.bubble @bubble
set mouse.MouseItem.hold false
new Head
new CodeSource
add CodeSource CodeSource
new ScienceMenu
add ScienceMenu researchStatus
set ScienceMenu.researchStatus.researchNames Fire Smelting Rocketry
set ScienceMenu.researchStatus.status true false false
mouse 30,30
";

        // A node that researches Smelting for 2 stone and 10 xp, once Fire is done.
        const string Node = @"
new node
pos node 5,5,0
add node BoxCollider2D
add node ScienceMenuResearch
new icon node
add node/icon SpriteRenderer
new ring node
add node/ring SpriteRenderer
set node.ScienceMenuResearch.renderer @node/icon
set node.ScienceMenuResearch.rColor @node/ring
set node.ScienceMenuResearch.ResearchName Smelting
set node.ScienceMenuResearch.ResourceItem stone
set node.ScienceMenuResearch.Quantity 2
set node.ScienceMenuResearch.Experience 10
set node.ScienceMenuResearch.requiredTech Fire
run 2
set ""container/sq(Clone).ItemSlot.Name"" stone
set Stats.Consume.xp 50
";

        /// <summary>
        /// Looks the menu up by name on every call, so it returns whichever researchStatus sits on
        /// "ScienceMenu" at that moment.
        /// </summary>
        static researchStatus Status() { return GameObject.Find("ScienceMenu").GetComponent<researchStatus>(); }
        /// <summary>
        /// Sums "stone" over all squares through TotalCount; Node names a cloned square stone, and
        /// each test sets that square's quantity.
        /// </summary>
        static int Stone() { return Object.FindObjectOfType<InventorySquares>().TotalCount("stone"); }
        static int Xp() { return Object.FindObjectOfType<Consume>().xp; }
        static string[] Messages()
        {
            // Keeps only texts whose parent is a spawned "msg(Clone)", which leaves out the msg
            // prefab, slot numbers and other texts; there is one entry per bubble shown.
            return Object.FindObjectsOfType<CustomText>().Where(t => t.transform.parent != null && t.transform.parent.name == "msg(Clone)").Select(t => t.Text).ToArray();
        }

        [Fact]
        public void ClickWithResearchItemsAndXpCompletesTheNodesResearch()
        {
            // Node gives 50 xp against a cost of 10, and here 3 stone against a cost of 2, so a
            // successful click leaves 3 − 2 = 1 stone and 50 − 10 = 40 xp; the trailing "run 2"
            // gives the bubble frames to appear.
            string printed = Play.Run(Scene + Node + "set \"container/sq(Clone).ItemSlot.quantity\" 3\nclick node\nrun 2");
            Assert.True(Status().CheckResearch("Smelting"));
            Assert.Equal(1, Stone());
            Assert.Equal(40, Xp());
            Assert.Equal(new[] { "research completed! " }, Messages());
            Assert.DoesNotContain("Exception", printed);
        }

        [Fact]
        public void ClickWithoutTheRequiredResearchOrEnoughStoneChangesNothing()
        {
            // Both gates fail at once, with Fire not done and 1 stone against 2; the single
            // expected message names Fire, so the missing tech is what gets reported.
            Play.Run(Scene + Node + "set ScienceMenu.researchStatus.status false false false\nset \"container/sq(Clone).ItemSlot.quantity\" 1\nclick node");
            Assert.Equal(new[] { "Research Fire " }, Messages());

            // With Fire set, the tech gate now passes, but 1 stone is still short of 2, so nothing
            // is spent: Smelting stays undone, stone stays 1 and xp stays 50.
            Play.Then("call ScienceMenu.researchStatus.SetResearch Fire\nclick node");
            Assert.False(Status().CheckResearch("Smelting"));
            Assert.Equal(1, Stone());
            Assert.Equal(50, Xp());
            Assert.Single(Object.FindObjectsOfType<CircleProgress>()); // the bubble asking for stone
        }

        [Fact]
        public void TechFedAHeldStackThroughResearchCompletesAndMarksItsResearch()
        {
            // A Rocketry TechProgress that wants 5 stone and needs Fire, under an open "science"
            // menu, with its text, an unchecked CheckBox and a clickable Research slot.
            string tech = @"
new menus
add menus MenuControl
set menus.MenuControl.mObjs[0].MenuName science
set menus.MenuControl.mObjs[0].isOpen true
new tech
add tech TechProgress
set tech.TechProgress.TechName Rocketry
set tech.TechProgress.items stone
set tech.TechProgress.values 5
set tech.TechProgress.requiredTech Fire
new OnlyText tech
add tech/OnlyText CustomText
set tech/OnlyText.CustomText.spritePrefab @Letter
new check tech
new tick tech/check
add tech/check CheckBox
set tech/check.CheckBox.CheckObj @tech/check/tick
set tech/check.CheckBox.Checked false
new research tech
add tech/research SpriteRenderer
add tech/research BoxCollider2D
add tech/research Research
new background tech
add tech/background SpriteRenderer
";
            // Each of the four branch edges gets a BranchTransition with 16 sprites.
            foreach (string b in new[] { "Left", "Right", "Top", "Bottom" })
                tech += $"new {b} tech\nadd tech/{b} SpriteRenderer\nadd tech/{b} BranchTransition\nset tech/{b}.BranchTransition.sprites"
                    + string.Concat(Enumerable.Range(0, 16).Select(i => " &b" + i)) + "\n";
            // the mouse passes over the research slot and is let go elsewhere: the stack goes back to the inventory
            const string held = "set mouse.MouseItem.ItemName stone\nset mouse.MouseItem.quantity 5\nmouse 0,0\nrun 2\n";
            // Play.Items() leaves the library empty, so item 0 is named stone here. In this first
            // pass the held stack is released at 30,30, away from the slot.
            string printed = Play.Run(Scene + tech + "set lib.ItemLibrary.Items[0].ItemName stone\nset lib.ItemLibrary.Items[0].InventoryImage &stone\nrun 2\n"
                + held + "mouse 30,30\nrun 2\nup 0\nrun 2");
            // Nothing was fed, so progress stays 0 and all 5 stone sit in the inventory.
            Assert.Equal(0f, GameObject.Find("tech").GetComponent<TechProgress>().totalProg);
            Assert.Equal(5, Stone());

            // This time the last mouse position is 0,0, set inside held, so the release happens
            // there and feeds the held stack.
            printed += Play.Then(held + "up 0\nrun 2");

            Assert.Equal(25f, GameObject.Find("tech").GetComponent<TechProgress>().totalProg);
            Assert.True(Status().CheckResearch("Rocketry"));
            Assert.True(GameObject.Find("check").GetComponent<CheckBox>().Checked);
            // The held item is reset to "empty" once its stack has been used.
            Assert.Equal("empty", Object.FindObjectOfType<MouseItem>().ItemName);
            Assert.Equal(new[] { "Completed Research!" }, Messages());
            Assert.DoesNotContain("Exception", printed);
        }

        [Fact]
        public void SavedScienceLoadsBackIntoAFreshStatus()
        {
            // SaveLoad is given one frame to start before anything is saved.
            Play.Run(Scene + "new saver\nadd saver SaveLoad\nrun 1");
            Directory.CreateDirectory("SavedGames/tempSave"); // made by the star generation in the game
            // The original menu is made inactive before the fresh status is added, which leaves
            // the fresh researchStatus the only active one when LoadScience runs.
            Play.Then("call ScienceMenu.researchStatus.SetResearch Rocketry\ncall saver.SaveLoad.SaveScience\nset ScienceMenu.active false\n"
                + "new fresh\nadd fresh researchStatus\nset fresh.researchStatus.researchNames Fire Smelting Rocketry\nset fresh.researchStatus.status false false false\n"
                + "call saver.SaveLoad.LoadScience no");
            // Fire is true from Scene and Rocketry from the SetResearch call; Smelting was never
            // set. The fresh status started all false, so both trues came from the file.
            Assert.Equal(new[] { true, false, true }, GameObject.Find("fresh").GetComponent<researchStatus>().status);
        }
    }
}
