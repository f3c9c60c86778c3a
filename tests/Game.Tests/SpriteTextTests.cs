/*
 * Checks CustomText's sprite text: each character becomes a child SpriteRenderer that carries the
 * letter's sprite, "|" starts a new line, DrawSpeed spaces the letters over time, and the letter
 * library carries over into the next scene. The empty replaying case runs the player as a separate
 * dotnet process and reads its printed output.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpriteTextTests
    {
        const string Text = @"
new Text
add Text CustomText
set Text.CustomText.spritePrefab @Letter
set Text.CustomText.Text hi|you
";
        const string Scene = Play.Letters + Text;

        static string[] Letters()
        {
            // Reads the children in order, so the array follows draw order; "|" gets no sprite,
            // which is why "hi|you" yields five.
            return GameObject.Find("Text").GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name).ToArray();
        }

        [Fact]
        public void DrawsEachLetterWithItsSpriteAndBreaksLinesAtBar()
        {
            Play.Run(Scene + "set Text.CustomText.DrawSpeed 0\nrun 2");
            Assert.Equal(new[] { "h", "i", "y", "o", "u" }, Letters());
            Transform t = GameObject.Find("Text").transform;
            // Children 0 and 1 are h and i on the first line; child 2 is y, lower down and
            // starting at the same x.
            Assert.Equal(t.GetChild(0).position.y, t.GetChild(1).position.y);
            Assert.True(t.GetChild(2).position.y < t.GetChild(0).position.y);
            Assert.Equal(t.GetChild(0).position.x, t.GetChild(2).position.x);
        }

        [Fact]
        public void WithDrawSpeedLettersAppearOneAtATime()
        {
            // At 0.1 s a tick, 0.15 s shows only h; by 0.45 s in total four ticks have passed: h,
            // i, the break, y.
            Play.Run(Scene + "set Text.CustomText.DrawSpeed 0.1\nwait 0.15");
            Assert.Equal(new[] { "h" }, Letters());
            Play.Then("wait 0.3");
            Assert.Equal(new[] { "h", "i", "y" }, Letters()); // the line break takes its own tick
        }

        [Fact]
        public void TheLibraryIsKeptForTheNextScenesText()
        {
            // The scene changes through toscene before Text exists, so the text can only draw from
            // the library made in the first scene.
            Play.Run(Play.Letters + "new go\nadd go BoxCollider2D\nadd go toscene\nrun 1\nclick go\n" + Text + "set Text.CustomText.DrawSpeed 0\nrun 2");
            Assert.Equal(new[] { "h", "i", "y", "o", "u" }, Letters());
        }

        // An empty text that replays draws nothing until it is given one. Run in a player process of its own: were it
        // to redraw itself without end, the stack would overflow and end the process, which no test could catch.
        [Fact]
        public void EmptyReplayingTextWaitsForItsText()
        {
            string file = Path.GetTempFileName();
            // The text starts as an empty quoted string and becomes "hi" after 0.3 s; "show"
            // prints the scene so its output can be searched.
            File.WriteAllText(file, Scene.Replace("hi|you", "\"\"") + "set Text.CustomText.DrawSpeed 0.1\nset Text.CustomText.replay true\n"
                + "wait 0.3\nset Text.CustomText.Text hi\nwait 0.3\nshow");
            // Runs the player assembly under dotnet, with the script file as its argument.
            var start = new ProcessStartInfo("dotnet", new[] { typeof(Player.Runner).Assembly.Location, file })
                { RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process player = Process.Start(start))
            {
                // Stderr is drained asynchronously, so a full error pipe cannot stall the child
                // while stdout is read to the end.
                player.StandardError.ReadToEndAsync();
                string printed = player.StandardOutput.ReadToEnd();
                player.WaitForExit();
                // Exit code 0 shows that the process ended normally rather than crashing.
                Assert.Equal(0, player.ExitCode);
                Assert.Contains("[SpriteRenderer:h]", printed);
            }
        }
    }
}
