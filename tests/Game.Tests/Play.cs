using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Runs a scene through the player's commands in a fresh engine and a temporary working folder; returns what was printed.
    public static class Play
    {
        // The sprite text's library, one placeholder sprite per character, and its letter prefab "Letter".
        public const string Letters = @"
new Library
add Library TextLibrary
set Library.TextLibrary.Alphabet &a &b &c &d &e &f &g &h &i &j &k &l &m &n &o &p &q &r &s &t &u &v &w &x &y &z &. &0 &1 &2 &3 &4 &5 &6 &7 &8 &9 &! &? &: &$ ""&#"" &@ &/ &, &' &\""
new Letter
add Letter SpriteRenderer
prefab Letter
";

        static Player.Runner runner;
        static StringWriter output;

        public static string Run(string script)
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            output = new StringWriter();
            runner = new Player.Runner(output);
            return Then(script);
        }

        // More commands in the same scene; returns what they printed.
        public static string Then(string script)
        {
            int start = output.GetStringBuilder().Length;
            runner.Run(script);
            return output.ToString().Substring(start);
        }
    }
}
