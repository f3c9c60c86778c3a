/*
 * Builds star and space scenes through Play and checks the results: PlanetSelect's stars and
 * chosen star or planet, the stars file, bubble messages, and scene changes printed as "[scene]
 * name". Stars runs TestGen with seed 7 for four stars. Map builds the star map on top of it, so
 * Map is only used after Stars. ClickStar clicks at a star icon's world position and then on the
 * info panel, which is how travel is tried. The fuel and pirate tests build scenes of their own.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 3-5: stars and planets (TestGen), star map and travel, the space-pirate run.
    public class StarsTests
    {
        const string Text = Play.Letters;

        // TestGen on a fresh game: four stars with their planets, written to stars.falData.
        const string Stars = "seed 7\nnew Load\nadd Load LoadSpecific\nadd Load dontDestroyLoad" + Text + @"
new Info
add Info CustomText
set Info.CustomText.spritePrefab @Letter
new planet
add planet PlanetSelect
new Gen
add Gen GenPlanet
set Gen.GenPlanet.ct @Info
new PlanetPic
add PlanetPic SpriteRenderer
new Stars
add Stars TestGen
add Stars BoxCollider2D
set Stars.TestGen.gp @Gen
set Stars.TestGen.ct @Info
set Stars.TestGen.Planet @PlanetPic
set Stars.TestGen.sprites &water &giant &earth &rocky &savanna
set Stars.TestGen.number 4
run 2
";

        static PlanetSelect Ps()
        {
            return Object.FindObjectOfType<PlanetSelect>();
        }

        [Fact]
        public void TestGenWritesEachStarOnceCyclesPlanetsOnClickAndLoadStarsReadsThemBack()
        {
            // Stars is clicked twice; the test then expects the chosen planet to be the star's
            // third.
            Play.Run(Stars + "click Stars\nclick Stars");
            PlanetSelect ps = Ps();
            string[] file = File.ReadAllLines("SavedGames/tempSave/stars.falData");
            // Lines starting with "!" or "*" carry star names; the first character is cut off, and
            // the names must match ps.stars in order and be four distinct ones.
            string[] written = file.Where(l => l.StartsWith("!") || l.StartsWith("*")).Select(l => l.Substring(1)).ToArray();
            Assert.Equal(ps.stars.Select(s => s.starName), written);
            Assert.Equal(4, written.Distinct().Count());
            Assert.All(ps.stars.SelectMany(s => s.planets), p => Assert.StartsWith("||Mineral|Metals", p.resources));

            GenPlanet.planet third = ps.ChosenStar.planets[2];
            Assert.Same(third, ps.ChosenPlanet);
            string[] types = { "Water World", "Gas Giant", "Earth Like", "Rocky", "Savanna" };
            string[] codes = { "ww", "gg", "grass", "desert", "savanna" };
            // types and codes are parallel, so a planet's type picks the code at the same index;
            // for example, "Earth Like" expects "grass".
            Assert.Equal(codes[System.Array.IndexOf(types, third.type)], ps.planetType);

            // After one frame for SaveLoad, UpdatePlayerLocation runs; LoadStars must then give
            // back each star's name and each planet's name and type, and the chosen planet must be
            // kept.
            Play.Then("new SL\nadd SL SaveLoad\nrun 1\ncall SL.SaveLoad.UpdatePlayerLocation");
            var stars = GameObject.Find("SL").GetComponent<SaveLoad>().LoadStars();
            Assert.Equal(ps.stars.Select(s => s.starName + ":" + string.Join(",", s.planets.Select(p => p.name + "/" + p.type))),
                stars.Select(s => s.starName + ":" + string.Join(",", s.planets.Select(p => p.name + "/" + p.type))));
            Assert.Equal(third.name, Ps().ChosenPlanet.name);
        }

        /// <summary>
        /// Starts with 10 fuel and adds bubbles, an info-panel prefab with name and fuel texts, a
        /// star-icon prefab and the star-map prefab; it then clicks the map button and the stars
        /// button.
        /// </summary>
        const string Map = @"
set Load.LoadSpecific.fuel 10
" + Play.Messages + @"
new scrollmask
add scrollmask SpriteMask
new InfoMenu
new Panel InfoMenu
new StarInfo Panel
add StarInfo ShowInfoStar
add StarInfo BoxCollider2D
pos StarInfo 63,-3,-25.8
new NameText Panel
add NameText CustomText
set NameText.CustomText.spritePrefab @Letter
new FuelText Panel
add FuelText CustomText
set FuelText.CustomText.spritePrefab @Letter
set StarInfo.ShowInfoStar.nameCT @NameText
set StarInfo.ShowInfoStar.fuelCT @FuelText
prefab InfoMenu
new StarIcon
add StarIcon BoxCollider2D
add StarIcon ClickSelectStar
set StarIcon.ClickSelectStar.MenuStarGo @InfoMenu
prefab StarIcon
new StarMap
add StarMap StarMapGen
set StarMap.StarMapGen.star @StarIcon
set StarMap.StarMapGen.starDisc @StarIcon
prefab StarMap
new MapButton
add MapButton BringStarMap
add MapButton BoxCollider2D
set MapButton.BringStarMap.panel @StarMap
pos MapButton -3,-3
new StarsButton
add StarsButton toStars
add StarsButton BoxCollider2D
pos StarsButton 3,-3
run 1
click MapButton
click StarsButton
";

        static string ClickStar(string name)
        {
            Vector3 p = Object.FindObjectsOfType<ClickSelectStar>().First(c => c.StarName == name).transform.position;
            // Coordinates are written with the invariant culture, so the click command gets a dot
            // as the decimal mark under any locale.
            return Play.Then("click " + p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\nrun 1\nclick StarInfo\nrun 1");
        }

        static string[] Messages()
        {
            return Object.FindObjectsOfType<CustomText>().Where(t => t.transform.parent != null && t.transform.parent.name == "msg(Clone)")
                .Select(t => t.Text).ToArray();
        }

        [Fact]
        public void StarMapShowsEachStarItsFuelCostAndTravelNeedsTheFuel()
        {
            Play.Run(Stars + Map);
            PlanetSelect ps = Ps();
            ClickSelectStar[] icons = Object.FindObjectsOfType<ClickSelectStar>();
            // There must be one icon per star, in the same order as ps.stars.
            Assert.Equal(ps.stars.Select(s => s.starName), icons.Select(c => c.StarName));

            // The chosen star is expected to be "Soul 7", so choosing it again only reports that
            // you are already there.
            ClickStar("Soul 7");
            Assert.Equal(new[] { "Already There!" }, Messages());

            TestGen.StarInfo far = ps.stars[1];
            ClickStar(far.starName);
            ShowInfoStar info = Object.FindObjectsOfType<ShowInfoStar>().Single(s => s.StarName == far.starName);
            // The cost is distance × 11; against 10 fuel the shortfall shown is cost − 10, so a
            // cost of 14.5 asks for 4.5.
            float cost = Vector3.Distance(far.position, ps.ChosenStar.position) * 11f;
            Assert.Equal("Fuel Cost: " + cost, info.fuelCT.Text);
            Assert.True(cost > 10);
            Assert.Equal("Need " + (cost - 10f) + " fuel! ", Messages().Last());

            // With fuel raised to 30, the same click travels: the scene becomes spacePirates, the
            // chosen star changes, and the fuel left is 30 − cost, compared to 3 decimal places.
            string printed = Play.Then("set Load.LoadSpecific.fuel 30\nclick StarInfo\nrun 1");
            Assert.Contains("[scene] spacePirates", printed);
            Assert.Equal(far.starName, ps.ChosenStar.starName);
            Assert.Equal(30 - cost, Object.FindObjectOfType<LoadSpecific>().fuel, 3);
        }

        // Fuel cans (10 fuel each) dropped on the rocket's tank add to its fuel and gauge once, not the total again.
        [Fact]
        public void FuelDroppedOnTheTankAddsTenACan()
        {
            // The tank's collider sits at the origin and the mouse is at 0,0, so each "up 0" drops
            // the held cans on it: 2 cans, then 1, make 30.
            string printed = Play.Run(Play.Mouse + @"
set mouse.MouseItem.hold false
new Head
new robot
add robot shotHit
new heart robot
add robot/heart heartLevel
new tank
add tank BoxCollider
add tank addFuel
new bluewave tank
add bluewave heartLevel
run 1
mouse 0,0
set mouse.MouseItem.ItemName fuel
set mouse.MouseItem.quantity 2
up 0
set mouse.MouseItem.ItemName fuel
set mouse.MouseItem.quantity 1
up 0
");
            Assert.Equal(30, Object.FindObjectOfType<addFuel>().fuel);
            Assert.Equal(30f, GameObject.Find("bluewave").GetComponent<heartLevel>().cHealth);
            Assert.DoesNotContain("Exception", printed);
        }

        [Fact]
        public void PirateRunLoadsPlanetOnceNoPirateShipIsLeft()
        {
            // PirateGen spawns one Pirate at each of the two spawn points, which gives the two
            // ShotIntervals checked below.
            string printed = Play.Run(@"
new Load
add Load LoadSpecific
new Boom
prefab Boom
new Shot
add Shot BoxCollider2D
add Shot shotForward
set Shot.shotForward.speed 5
set Shot.shotForward.snd @Boom
prefab Shot
new Pirate
add Pirate BoxCollider2D
add Pirate AudioSource
add Pirate ShotInterval
set Pirate.ShotInterval.Shot @Shot
set Pirate.ShotInterval.from @Pirate
prefab Pirate
new Spawn1
pos Spawn1 6,0
set Spawn1.Transform.rotation 0,0,90
new Spawn2
pos Spawn2 6,-3
new Ship
set Ship.tag Player
add Ship BoxCollider2D
pos Ship -7.22,0
new Back
new Flight
add Flight flyShip
set Flight.flyShip.Ship @Ship
set Flight.flyShip.stars @Back
set Flight.flyShip.speed 10
new Pirates
add Pirates PirateGen
set Pirates.PirateGen.PirateShips @Pirate
set Pirates.PirateGen.player @Ship
set Pirates.PirateGen.spawn @Spawn1 @Spawn2
run 2
");
            Assert.Equal(2, Object.FindObjectsOfType<ShotInterval>().Length);
            // Each player-owned laser starts at x 5.5, just before one pirate's spawn point at 6,0
            // or 6,-3, so together they hit both ships.
            printed = Play.Then(@"
new Laser1
add Laser1 BoxCollider2D
add Laser1 shotForward
set Laser1.shotForward.Owner player
set Laser1.shotForward.snd @Boom
pos Laser1 5.5,0
new Laser2
add Laser2 BoxCollider2D
add Laser2 shotForward
set Laser2.shotForward.Owner player
set Laser2.shotForward.snd @Boom
pos Laser2 5.5,-3
run 2
");
            Assert.Empty(Object.FindObjectsOfType<ShotInterval>());
            // No scene loads right away; the Planet scene only comes after a further 3 seconds.
            Assert.DoesNotContain("[scene]", printed);
            Assert.Contains("[scene] Planet", Play.Then("wait 3"));
        }
    }
}
