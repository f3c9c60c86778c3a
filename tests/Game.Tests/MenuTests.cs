/*
 * Each test scripts a small scene of menu components and drives it with clicks, mouse moves, key
 * presses and waits through Play.Run and Play.Then. It then checks where panels and menus end up,
 * which are open, and what text or sprites were shown. Helpers read positions and build top-bar
 * panel buttons, and the shared Text sets up the sprite letters and a Camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 25: menus and panels (ShowPanel/HidePanel top bar, MenuControl/ClickMenu, XObject, GearSettings, GearMove/SliderBar,
    // FrameRate, VsyncSetting, CheckBox, OpenMenu/HelpMenu, notifyMessage, DisplayInfo/InfoText).
    public class MenuTests
    {
        // Sprite text for the CustomTexts, and the "Camera" the menus look for.
        const string Text = Play.Letters + @"
new Camera
add Camera Camera
pos Camera 0,0,-10
";

        static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

        /// <summary>
        /// Script lines for a top-bar button under FullBar at x, 4, -20, tagged Panel, with
        /// ShowPanel, HidePanel and a locked sprite; extra appends the panel's own settings. Its
        /// sprite is the name plus Button, so for Sci the expected sprite is SciButton.
        /// </summary>
        static string Panel(string name, float x, string extra)
        {
            return "new " + name + " FullBar\npos " + name + " " + x + ",4,-20\nset " + name + ".tag Panel\nadd " + name + " SpriteRenderer\n"
                + "set " + name + ".SpriteRenderer.sprite &" + name + "Button\nadd " + name + " BoxCollider2D\nadd " + name + " ShowPanel\n"
                + "add " + name + " HidePanel\nset " + name + ".ShowPanel.Locked &locked\n" + extra;
        }

        [Fact]
        public void TopBarButtonOpensItsPanelClosesTheOpenOneAndEachOpensAgainAfterClosing()
        {
            // Sci shows a chart at the Screen object's spot, and Build instantiates the BuildMenu
            // prefab.
            Play.Run("new Mouse\nadd Mouse MouseItem\nnew Screen\npos Screen 0,0,-5\nnew FullBar\nnew SciChart\npos SciChart 20,0,0\n"
                + "new BuildMenu\nprefab BuildMenu\n"
                + Panel("Sci", -2, "set Sci.ShowPanel.ScreenPos @Screen\nset Sci.ShowPanel.StarChart @SciChart\n")
                + Panel("Build", 2, "set Build.ShowPanel.isPrefab true\nset Build.ShowPanel.prefab @BuildMenu\n")
                + "run 1\nclick Sci");
            Assert.Equal(new Vector3(0, 0, -5), Pos("SciChart"));
            Play.Then("click Build");   // opens the build menu, hides the chart (once: it used to recurse without end)
            Assert.NotNull(GameObject.Find("BuildMenu(Clone)"));
            // After Build opens, the chart is at x 20 again but at z -55, and Sci's button keeps
            // its normal sprite rather than the locked one.
            Assert.Equal(new Vector3(20, 0, -55), Pos("SciChart"));
            Assert.Equal("SciButton", GameObject.Find("Sci").GetComponent<SpriteRenderer>().sprite.name);
            // A second click on Build removes the clone, and afterwards both buttons reopen their
            // panels.
            Play.Then("click Build");
            Assert.Null(GameObject.Find("BuildMenu(Clone)"));
            Play.Then("click Sci");
            Assert.Equal(new Vector3(0, 0, -5), Pos("SciChart"));
            Play.Then("click Build");
            Assert.NotNull(GameObject.Find("BuildMenu(Clone)"));
        }

        [Fact]
        public void ClickMenuOpensItsMenuClosesTheOthersButNotTheInventory()
        {
            // Three menus, sci, build and inv, each have a ClickMenu button; build is a prefab
            // clone and inv is flagged as the inventory.
            Play.Run(@"
new Mouse
add Mouse MouseItem
new FullBar
new SciMenu FullBar
new InvMenu FullBar
new BuildMenu
new Cont BuildMenu
new MoveCont BuildMenu/Cont
add BuildMenu XMenu
set BuildMenu.XMenu.MenuName build
prefab BuildMenu
new Ctl
add Ctl MenuControl
set Ctl.MenuControl.LocOne 0,-4,0
set Ctl.MenuControl.LocX 100,0,0
set Ctl.MenuControl.LocInv 6.5,-4,0
set Ctl.MenuControl.PrefabLoc -1,-4,-1
set Ctl.MenuControl.mObjs[0].MenuName sci
set Ctl.MenuControl.mObjs[0].Object @SciMenu
set Ctl.MenuControl.mObjs[1].MenuName build
set Ctl.MenuControl.mObjs[1].isPrefab true
set Ctl.MenuControl.mObjs[1].Object @BuildMenu
set Ctl.MenuControl.mObjs[1].LastScale 1,1,1
set Ctl.MenuControl.mObjs[2].MenuName inv
set Ctl.MenuControl.mObjs[2].isInventory true
set Ctl.MenuControl.mObjs[2].Object @InvMenu
new SciButton
pos SciButton -3,4,-21
add SciButton BoxCollider2D
add SciButton ClickMenu
set SciButton.ClickMenu.Menu sci
new BuildButton
pos BuildButton 0,4,-21
add BuildButton BoxCollider2D
add BuildButton ClickMenu
set BuildButton.ClickMenu.Menu build
new InvButton
pos InvButton 3,4,-21
add InvButton BoxCollider2D
add InvButton ClickMenu
set InvButton.ClickMenu.Menu inv
run 1
click SciButton
");
            MenuControl ctl = GameObject.Find("Ctl").GetComponent<MenuControl>();
            Assert.Equal(new Vector3(0, -4, 0), GameObject.Find("SciMenu").transform.localPosition);
            Play.Then("click BuildButton\nclick InvButton");
            // After Build and Inv are clicked, sci has been sent to LocX, the build clone sits at
            // PrefabLoc and the inventory at LocInv, with build and inv both open at once.
            Assert.Equal(new Vector3(100, 0, 0), GameObject.Find("SciMenu").transform.localPosition);
            Assert.Equal(new Vector3(-1, -4, -1), GameObject.Find("BuildMenu(Clone)").transform.localPosition);
            Assert.Equal(new Vector3(6.5f, -4, 0), GameObject.Find("InvMenu").transform.localPosition);
            Assert.True(ctl.IsOpen("build") && ctl.IsOpen("inv") && !ctl.IsOpen("sci"));
            // Clicking Build while it is open destroys its clone and leaves the inventory open.
            Play.Then("click BuildButton");
            Assert.Null(GameObject.Find("BuildMenu(Clone)"));
            Assert.True(!ctl.IsOpen("build") && ctl.IsOpen("inv"));
        }

        [Fact]
        public void GearTogglesSettingsXClosesItsMenuAndHidePanelsClosesAll()
        {
            // The Gear's loc is SettingsOff at y 50 and its hide_loc is SettingsOn at y 0, so the
            // first click moves Settings to y 0 and the second moves it back to 50.
            Play.Run(@"
new FullBar
new SciMenu FullBar
new Ctl
add Ctl MenuControl
set Ctl.MenuControl.LocX 100,0,0
set Ctl.MenuControl.mObjs[0].MenuName sci
set Ctl.MenuControl.mObjs[0].Object @SciMenu
set Ctl.MenuControl.mObjs[0].isOpen true
new Chest
new x Chest
pos Chest/x 2,2,-31
add Chest/x BoxCollider2D
add Chest/x XObject
new Barrel
new xMove Barrel
add xMove XObject
new Gear
pos Gear 6,4,-20
add Gear BoxCollider2D
add Gear AudioSource
add Gear GearSettings
new Settings
new SettingsOn
pos SettingsOn 0,0,-25
new SettingsOff
pos SettingsOff 0,50,-25
set Gear.GearSettings.Settings @Settings
set Gear.GearSettings.loc @SettingsOff
set Gear.GearSettings.hide_loc @SettingsOn
run 1
click Chest/x
click Gear
");
            // Clicking the XObject child x removed its parent, Chest.
            Assert.Null(GameObject.Find("Chest"));
            Assert.Equal(new Vector3(0, 0, -25), Pos("Settings"));
            Play.Then("click Gear");
            Assert.Equal(new Vector3(0, 50, -25), Pos("Settings"));
            // The third click opens Settings again. Pressing Hide Panels then returns it to y 50,
            // sends the open sci menu to LocX and clears its isOpen. Barrel, the parent of the
            // XObject xMove, stays at z -25.
            Play.Then("click Gear\npress \"Hide Panels\"");
            Assert.Equal(new Vector3(0, 50, -25), Pos("Settings"));
            Assert.Equal(new Vector3(100, 0, 0), Pos("SciMenu"));
            Assert.False(GameObject.Find("Ctl").GetComponent<MenuControl>().IsOpen("sci"));
            Assert.Equal(-25, Pos("Barrel").z);
        }

        [Fact]
        public void GearDraggedAlongItsBarSetsTheSlidersPercentageWithinTheBar()
        {
            // The gear's origin is at x 0 with flex 2, and the mouse is pressed and dragged to x
            // 5.
            Play.Run(@"
new Origin
pos Origin 0,0,-20
new Fill
new Slider
add Slider SpriteRenderer
add Slider SliderBar
set Slider.SliderBar.sprites &s0 &s1 &s2 &s3 &s4 &s5 &s6 &s7 &s8 &s9 &s10 &s11 &s12 &s13 &s14 &s15
set Slider.SliderBar.moveAnObject true
set Slider.SliderBar.MoveObject @Fill
set Slider.SliderBar.top 4
new Gear
pos Gear 0,0,-21
add Gear BoxCollider2D
add Gear GearMove
set Gear.GearMove.flex 2
set Gear.GearMove.originPos @Origin
set Gear.GearMove.progress @Slider
run 1
down 0
mouse 5,0
run 2
");
            SliderBar bar = GameObject.Find("Slider").GetComponent<SliderBar>();
            // Dragging past the bar leaves the gear at x 2, the origin plus flex, with a full
            // percentage of 1.
            Assert.Equal(1f, bar.percentage);
            Assert.Equal(new Vector3(2, 0, -20), Pos("Gear"));
            Play.Then("mouse -1,0\nrun 2\nup 0");
            // At x -1 the percentage is 0.25, which fits a bar running from -2 to 2: (-1 + 2) / 4.
            Assert.Equal(0.25f, bar.percentage);
            // The sprite s4 matches 0.25 of the sixteen sprites, and Fill's y of -3 matches top 4
            // times (0.25 - 1).
            Assert.Equal("s4", GameObject.Find("Slider").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(-3, Pos("Fill").y, 3);
        }

        [Fact]
        public void FrameRateAndVsyncCycleTheirValuesAndCheckBoxToggles()
        {
            Play.Run(Text + @"
new FpsText
add FpsText CustomText
set FpsText.CustomText.spritePrefab @Letter
new Fps
pos Fps -4,-3,-20
add Fps BoxCollider2D
add Fps FrameRate
set Fps.FrameRate.ct @FpsText
new SyncText
add SyncText CustomText
set SyncText.CustomText.spritePrefab @Letter
new Sync
pos Sync 4,-3,-20
add Sync BoxCollider2D
add Sync VsyncSetting
set Sync.VsyncSetting.ct @SyncText
new Tick
new Box
pos Box 0,3,-20
add Box BoxCollider2D
add Box CheckBox
set Box.CheckBox.CheckObj @Tick
set Box.CheckBox.changeable true
run 1
click Fps
click Fps
click Fps
click Sync
click Sync
click Sync
click Sync
click Box
");
            // Fps is clicked three times and Sync four times, and 30 and 0 are where those cycles
            // stop. One Box click moves the tick to z -540, and a second click moves it back to z
            // 0.
            Assert.Equal("30", GameObject.Find("FpsText").GetComponent<CustomText>().Text);
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal("0", GameObject.Find("SyncText").GetComponent<CustomText>().Text);
            Assert.Equal(0, QualitySettings.vSyncCount);
            Assert.Equal(-540, Pos("Tick").z);
            Play.Then("click Box");
            Assert.Equal(0, Pos("Tick").z);
        }

        [Fact]
        public void HelpButtonOpensOneHelpMenuThatPagesThroughItsText()
        {
            Play.Run(Text + @"
new HelpWindow
new HelpText HelpWindow
add HelpText CustomText
set HelpText.CustomText.spritePrefab @Letter
new Picture HelpWindow
add Picture SpriteRenderer
new Page HelpWindow
add Page BoxCollider2D
add Page HelpMenu
set Page.HelpMenu.Text walk fish eat
set Page.HelpMenu.NextSprite &walk &fish &eat
set Page.HelpMenu.spr @Picture
set Page.HelpMenu.ct @HelpText
prefab HelpWindow
new HelpButton
pos HelpButton 6,4,-20
add HelpButton BoxCollider2D
add HelpButton OpenMenu
set HelpButton.OpenMenu.menu @HelpWindow
run 1
click HelpButton
click HelpButton
click HelpWindow(Clone)/Page
click HelpWindow(Clone)/Page
");
            // HelpButton was clicked twice, but only one HelpWindow clone, and so one HelpMenu,
            // may exist.
            Assert.Single(Object.FindObjectsOfType<HelpMenu>());
            // After two page clicks, both the text and the picture show fish, and HelpText has
            // four children, one per letter of fish.
            Assert.Equal("fish", GameObject.Find("HelpText").GetComponent<CustomText>().Text);
            Assert.Equal("fish", GameObject.Find("Picture").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(4, GameObject.Find("HelpText").transform.childCount);
            // Two more clicks step through eat and wrap back to walk, the first of the three
            // entries.
            Play.Then("click HelpWindow(Clone)/Page\nclick HelpWindow(Clone)/Page");
            Assert.Equal("walk", GameObject.Find("HelpText").GetComponent<CustomText>().Text);
        }

        [Fact]
        public void NotifyMessageShowsABubbleAtTheMouseAndDisplayInfoShowsItsTextThatFades()
        {
            // The notifyMessage's camera field is set to null before the message is made at the
            // mouse.
            Play.Run(Text + Play.Messages + Play.Info + @"
set note.notifyMessage.cmra null
new Anvil
pos Anvil 3,-2,-20
add Anvil BoxCollider2D
add Anvil DisplayInfo
set Anvil.DisplayInfo.text ""an anvil""
run 1
mouse 2,1
call note.notifyMessage.CreateMessage ""no fuel""
mouse 3,-2
run 1
");
            // The bubble sits at the mouse's 2, 1 with z -30, and its letters spell nofuel because
            // the space in no fuel gets no sprite.
            Assert.Equal(new Vector3(2, 1, -30), Pos("msg(Clone)"));
            Transform text = GameObject.Find("msg(Clone)").transform.Find("OnlyText");
            Assert.Equal("nofuel", string.Concat(text.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name)));
            Assert.Equal("an anvil", GameObject.Find("InfoText").GetComponent<CustomText>().Text);
            // an anvil has eight characters but only seven letter children, since the space again
            // gets none; three seconds later the text is empty.
            Assert.Equal(7, GameObject.Find("InfoText").transform.childCount);
            Play.Then("wait 3");
            Assert.Equal("", GameObject.Find("InfoText").GetComponent<CustomText>().Text);
        }

        // CursorBlink on the child of "cur", in scenes with no object named "Camera": it follows the mouse by the camera there is.
        [Fact]
        public void TheCursorFollowsTheMouseWithNoCameraNamedCamera()
        {
            // No object is named Camera here, yet the cursor's parent cur still moves to the mouse
            // at 2, 1, at z -9.69.
            Play.Run("new cur\nnew blink cur\nadd cur/blink SpriteRenderer\nadd cur/blink CursorBlink\nset cur/blink.CursorBlink.cursors &c1\n"
                + "new go\nadd go BoxCollider2D\nadd go toscene\npos go 4,-3\nmouse 2,1\nrun 2");
            Assert.Equal(new Vector3(2, 1, -9.69f), Pos("cur"));

            Play.Then("click go\nnew cam\nset cam.tag MainCamera\nadd cam Camera\npos cam 10,0,-10\nmouse 12,1\nrun 2"); // the next scene
            Assert.Equal(new Vector3(12, 1, -9.69f), Pos("cur"));
            Play.Then("new cur2\nnew blink cur2\nadd cur2/blink CursorBlink\nrun 2"); // one cursor is enough
            Assert.Single(Object.FindObjectsOfType<CursorBlink>());
        }
    }
}
