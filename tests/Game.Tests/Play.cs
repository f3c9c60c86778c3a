using System;
using System.IO;
using System.Linq;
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

        // An item library "lib" holding NAMES, each with a placeholder inventory image of its own name.
        public static string Items(params string[] names)
        {
            // Each image reference carries the item's own name, so a sprite's name tells which
            // item it is.
            return "new lib\nadd lib ItemLibrary\n" + string.Concat(names.Select((n, i) =>
                $"set lib.ItemLibrary.Items[{i}].ItemName {n}\nset lib.ItemLibrary.Items[{i}].InventoryImage &{n}\n"));
        }

        // Makes the object PATH an item slot: its image "img", its "c2" and its number "num" (sprite text: needs Letters).
        public static string Slot(string path)
        {
            return $"add {path} ItemSlot\nnew img {path}\nadd {path}/img SpriteRenderer\nset {path}.ItemSlot.sprt @{path}/img\nnew c2 {path}\n"
                + $"new num {path}\nadd {path}/num CustomText\nset {path}/num.CustomText.spritePrefab @Letter\n";
        }

        // The held item "mouse" (MouseItem) and the cursors it moves.
        public const string Mouse = @"
new MouseHandle
add MouseHandle SpriteRenderer
new CursorMove
add CursorMove SpriteRenderer
new mouse
add mouse MouseItem
";

        // The inventory (needs Letters): its panel "chest", the held item "mouse" and its cursors, the "container" of 24
        // squares "sq" laid out from CORNER, and the pickup prefab "mag".
        public static string Inventory(string corner)
        {
            return Mouse + @"
new chest
add chest HidePanel
new sq
add sq BoxCollider2D
" + Slot("sq") + @"prefab sq
new mag
add mag SpriteRenderer
add mag magneticItem
prefab mag
new corner
pos corner " + corner + @"
new container
add container InventorySquares
add container AudioSource
set container.InventorySquares.Square @sq
set container.InventorySquares.Corner @corner
set container.InventorySquares.MagneticItem @mag
";
        }

        // Messages (needs Letters): the bubble prefab "msg" with its text "OnlyText", and "note" that shows them by the Main Camera.
        public const string Messages = @"
new msg
add msg SpriteRenderer
new OnlyText msg
add msg/OnlyText CustomText
set msg/OnlyText.CustomText.spritePrefab @Letter
prefab msg
new note
add note notifyMessage
set note.notifyMessage.prefab @msg
set note.notifyMessage.cmra ""@Main Camera""
";

        // The info line (needs Letters): "InfoText" on its "ifBackground", where DisplayInfo shows what the mouse is over.
        public const string Info = @"
new ifBackground
add ifBackground SpriteRenderer
new InfoText
add InfoText CustomText
set InfoText.CustomText.spritePrefab @Letter
add InfoText InfoText
";

        // The robot's stats: "Stats" (Consume) with its heart "alc", its hit points "health" and its "energy".
        public const string Stats = @"
new Stats
add Stats Consume
new alc Stats
add alc heartLevel
set Stats.Consume.alc @alc
new health Stats
add health shotHit
set health.shotHit.heart @alc
new energy Stats
add energy energyLevel
add energy SpriteRenderer
";

        // A flintlock (FireFlintLock) whose ball (shotArrow) flies at its target and hits what HITS tags.
        public static string Pistol(string hits)
        {
            return @"
new Flash
prefab Flash
new Ball
add Ball shotArrow
set Ball.shotArrow.aim true
set Ball.shotArrow.shot true
set Ball.shotArrow.hitsTag " + hits + @"
set Ball.shotArrow.Damage 30
prefab Ball
new Pistol
new barrel Pistol
add Pistol AudioSource
add Pistol FireFlintLock
set Pistol.FireFlintLock.Flash @Flash
set Pistol.FireFlintLock.Ball @Ball
";
        }

        /// <summary>
        /// Shared by Run and Then, along with the working folder Run sets. This is why tests must
        /// run one at a time, as the assembly attribute sets, and why Then needs a Run first.
        /// </summary>
        static Player.Runner runner;
        static StringWriter output;

        public static string Run(string script)
        {
            // A new empty folder for each run, so files the game writes in its working folder
            // never reach another test.
            string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The current directory is process-wide, like the statics.
            Directory.SetCurrentDirectory(dir);
            output = new StringWriter();
            runner = new Player.Runner(output);
            return Then(script);
        }

        // More commands in the same scene; returns what they printed.
        public static string Then(string script)
        {
            // Where this call's output begins, so only the new text is returned.
            int start = output.GetStringBuilder().Length;
            runner.Run(script);
            return output.ToString().Substring(start);
        }
    }
}
