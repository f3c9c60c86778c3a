/*
 * Drives the story scenes through Play's text scripts, in which each line creates an object, adds
 * or sets a component, places it, turns it into a prefab, or runs frames. Each test starts a scene
 * with Play.Run and continues it with Play.Then, so the steps run in order. After each step the
 * test reads the text shown by CustomText, looks for objects by name, or searches the printed
 * output for the "[scene] name" lines that mark a scene load.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoryTests
    {
        const string Library = Play.Letters;

        // The factory: the camera carries factoryStart; Display shows the story, TextDisplay and optionTwoButton the options.
        const string Factory = @"
set ""Main Camera.name"" Camera
add Camera factoryStart
add Camera AudioSource
new Mask
add Mask SpriteMask
new Border
new Border2
new Point
pos Point 0,-12,-10
new Point1
pos Point1 3.8,-12,-10
new Settings
new CutOut
new Zap
set Camera.factoryStart.sm @Mask
set Camera.factoryStart.sprites &m0 &m1 &m2
set Camera.factoryStart.border @Border
set Camera.factoryStart.border2 @Border2
set Camera.factoryStart.NewCameraPoint @Point
set Camera.factoryStart.NewCameraPoint1 @Point1
set Camera.factoryStart.Settings @Settings
set Camera.factoryStart.ads @Camera
set Camera.factoryStart.ac_belt @Camera
set Camera.factoryStart.as_zap @Camera
new Display
new DisplayText Display
add DisplayText CustomText
set DisplayText.CustomText.spritePrefab @Letter
set DisplayText.CustomText.Text Click to begin
new TextDisplay
add TextDisplay CustomText
set TextDisplay.CustomText.spritePrefab @Letter
new optionTwoButton
add optionTwoButton CustomText
add optionTwoButton ChoiceTwo
set optionTwoButton.CustomText.spritePrefab @Letter
new Story
pos Story 4,0,-5
add Story BoxCollider2D
add Story CustomText
add Story FactoryScene
set Story.CustomText.spritePrefab @Letter
set Story.FactoryScene.Events @Camera
new RunRobo
add RunRobo Animator
new pirate
new Script
add Script Ship
run 2
";

        /// <summary>
        /// Ask is made a prefab so the prologue has its Yes/no choice to show. Yes carries toscene,
        /// whose Scene the test checks once the choice is offered.
        /// </summary>
        const string Prologue = @"
new Loader
add Loader LoadSpecific
new Ask
new Yes Ask
add Yes toscene
add Yes BoxCollider2D
prefab Ask
new Prologue
pos Prologue 3,0
add Prologue BoxCollider2D
add Prologue prologue
set Prologue.prologue.Ask @Ask
run 2
";

        // A scroll of two pages and an end, over the abyss scene.
        const string Scroll = @"
new Scroll
add Scroll ScrollBook
set Scroll.ScrollBook.Text ""The robot read|the old scroll"" ""It spoke of|the abyss below"" {end}
new OnlyText Scroll
add OnlyText CustomText
set OnlyText.CustomText.spritePrefab @Letter
new Forward Scroll
pos Forward 3,-2
add Forward BoxCollider2D
add Forward ScrollForward
new Back Scroll
pos Back -3,-2
add Back BoxCollider2D
add Back ScrollBack
new Robo
new Boom
prefab Boom
new Soul
prefab Soul
new Shadows
add Shadows Animator
new Abyss
add Abyss AbyssScene
set Abyss.AbyssScene.Camera ""@Main Camera""
set Abyss.AbyssScene.Robo @Robo
set Abyss.AbyssScene.Scroll @Scroll
set Abyss.AbyssScene.Explode @Boom
set Abyss.AbyssScene.Soul @Soul
set Abyss.AbyssScene.shadows1 @Shadows
set Abyss.AbyssScene.shadows2 @Shadows
set Abyss.AbyssScene.loc 0,-20,-10
run 2
";

        /// <summary>
        /// Returns the Text of the first CustomText on the named object or its children; for
        /// "Display" that is the DisplayText child. If the object is absent, GameObject.Find
        /// returns null and the call throws.
        /// </summary>
        static string Text(string name)
        {
            return GameObject.Find(name).GetComponentInChildren<CustomText>().Text;
        }

        [Fact]
        public void FactoryClicksAdvanceTheStoryAndTheShipSailsToShipScene()
        {
            Play.Run(Library + Factory);
            var seen = new List<string>();
            // Six clicks on Story, each read back from Display after its wait. The first four
            // clicks get two frames each and the last two get four seconds each before the text is
            // read.
            foreach (string wait in new[] { "run 2", "run 2", "run 2", "run 2", "wait 4", "wait 4" })
            {
                Play.Then("click Story\n" + wait);
                seen.Add(Text("Display"));
            }
            Assert.Equal(new[] {
                "A robot slaved away|in a rocket factory...",
                "You are that robot...",
                "But soon you will|be replaced with |the Item Zapper 7200!",
                "Now might be the|time to make a|break for it!",
                "You are floating in|saltwater... this is|not good for a robot!",
                "You are on a pirate |ship. You role play |as a pirate..." }, seen);
            // Border2's z position is still 9 after every click in the story.
            Assert.Equal(9f, GameObject.Find("Border2").transform.position.z); // the closed factory stays closed
            Assert.Equal("Run For It!", Text("Story"));
            // One more click on the relabelled Story button prints the ship scene load within
            // three seconds.
            Assert.Contains("[scene] ship", Play.Then("click Story\nwait 3"));
        }

        [Fact]
        public void PrologueLoadsFactoryOrWithASavedPlayerOffersTheAskChoice()
        {
            // With no saved player, a click on Prologue goes straight to the factory scene.
            Assert.Contains("[scene] factory", Play.Run(Prologue + "click Prologue"));

            Play.Run(Prologue);
            // An empty player.falData in SavedGames/tempSave is enough to change the click.
            // Prologue then loads nothing and points Yes at the factory scene.
            File.WriteAllText("SavedGames/tempSave/player.falData", "");
            Assert.DoesNotContain("[scene]", Play.Then("click Prologue"));
            Assert.Equal("factory", GameObject.Find("Yes").GetComponent<toscene>().Scene);
            Assert.Contains("[scene] factory", Play.Then("click Yes"));
        }

        [Fact]
        public void ChoiceButtonsRedrawTheStoryOrLoadTheirScene()
        {
            // ButtonDisplay's ChoiceShip writes into ShipText through ct. The first click redraws
            // the story and relabels the button, and the second click loads the island scene.
            Play.Run(Library + @"
new ShipText
add ShipText CustomText
set ShipText.CustomText.spritePrefab @Letter
new ButtonDisplay
pos ButtonDisplay 3,-3
add ButtonDisplay BoxCollider2D
add ButtonDisplay CustomText
add ButtonDisplay ChoiceShip
set ButtonDisplay.CustomText.spritePrefab @Letter
set ButtonDisplay.ChoiceShip.ct @ShipText
new island
add island Animator
run 2
click ButtonDisplay");
            Assert.Equal("A rogue island |careens off course|and smashes into| your ship...", Text("ShipText"));
            Assert.Equal("Continue...", Text("ButtonDisplay"));
            Assert.Contains("[scene] island", Play.Then("click ButtonDisplay"));

            // Two is a bare two-option button used in both runs. With ch set to drown, the click
            // changes the scene text and moves the camera; with ch left unset, the same click
            // loads the junkyard scene.
            const string Two = "new optionTwoButton\nadd optionTwoButton BoxCollider2D\nadd optionTwoButton ChoiceTwo\n";
            Play.Run(Library + Two + @"
set optionTwoButton.ChoiceTwo.ch drown
set ""Main Camera.name"" Camera
new RunRobo
add RunRobo Animator
new School
add School Animator
new TextDisplayW
add TextDisplayW CustomText
set TextDisplayW.CustomText.spritePrefab @Letter
run 2
click optionTwoButton");
            Assert.Equal("waterDrown", GameObject.Find("TextDisplayW").GetComponent<CustomText>().scName);
            // After the drown choice the camera ends at y = -12, checked to three decimal places.
            Assert.Equal(-12f, GameObject.Find("Camera").transform.position.y, 3);
            Assert.Contains("[scene] junkyard", Play.Run(Two + "run 2\nclick optionTwoButton"));
        }

        [Fact]
        public void ScrollPagesForwardAndBackAndItsEndStartsTheAbyss()
        {
            // The scroll's Text holds three entries: two pages and {end}. Forward moves to page
            // two and Back returns to page one.
            Play.Run(Library + Scroll + "click Forward");
            Assert.Equal("It spoke of|the abyss below", Text("Scroll"));
            Play.Then("click Back");
            Assert.Equal("The robot read|the old scroll", Text("Scroll"));

            // From page one, the first Forward shows page two and the second reaches {end}, which
            // removes the Scroll object. About four seconds later Robo is gone and a Boom clone
            // exists; three seconds after that a Soul clone appears.
            Play.Then("click Forward\nclick Forward");
            Assert.Null(GameObject.Find("Scroll"));
            Play.Then("wait 4.1");
            Assert.Null(GameObject.Find("Robo"));
            Assert.NotNull(GameObject.Find("Boom(Clone)"));
            Play.Then("wait 3");
            Assert.NotNull(GameObject.Find("Soul(Clone)"));
        }

        [Fact]
        public void ScrollFinishPageHandsOverToTheNextScroll()
        {
            // The {finish} page hands over to NextScroll. Next is a prefab, so its clone,
            // Next(Clone), shows its own text while the first scroll is removed.
            Play.Run(Library + @"
new Next
add Next ScrollBook
set Next.ScrollBook.Text ""Second scroll""
new OnlyText Next
add OnlyText CustomText
set OnlyText.CustomText.spritePrefab @Letter
prefab Next
new Scroll
add Scroll ScrollBook
set Scroll.ScrollBook.Text ""First scroll"" {finish}
set Scroll.ScrollBook.NextScroll @Next
new OnlyText Scroll
add OnlyText CustomText
set OnlyText.CustomText.spritePrefab @Letter
new Forward Scroll
pos Forward 3,-2
add Forward BoxCollider2D
add Forward ScrollForward
run 2
click Forward
run 1");
            Assert.Null(GameObject.Find("Scroll"));
            Assert.Equal("Second scroll", Text("Next(Clone)"));
        }
    }
}
