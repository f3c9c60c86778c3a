using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // Buildings (JOBS.md 14): the light of Order (enlight) and a growing hut (GrowHut).
    public class BuildingExtraTests
    {
        // The light shines on the robot below it (energy +50) and sends a chaos creature near it to die; then it drops
        // one sky gem, coloured as the library says, and is gone. The hut steps through its sprites and becomes the
        // finished building under "Buildings".
        [Fact]
        public void LightEnlightensAndDropsAGemAndHutGrowsIntoItsBuilding()
        {
            // Gem i gets green i/10, so the colour maps back to its index. For example, gem 3 is
            // (0,0.3,1,1).
            string[] gems = { "blueskygem", "greenskygem", "yellowskygem", "whiteskygem", "pinkskygem", "redskygem", "purpleskygem", "blackskygem" };
            string library = string.Concat(gems.Select((g, i) => "set lib.ItemLibrary.Items[" + i + "].ItemName " + g
                + "\nset lib.ItemLibrary.Items[" + i + "].ColorOver true\nset lib.ItemLibrary.Items[" + i + "].Color 0," + i / 10f + ",1,1\n"));
            // incr 0 freezes the time of day, and all-white dayColors keep the light steady.
            Play.Run("new lib\nadd lib ItemLibrary\n" + library + @"
new roboProp
new robot
add robot Consume
add robot shotHit
add robot energyLevel
new sun
pos sun 100,100,0
add sun Light
new day
add day timeOfDay
set day.timeOfDay.Directional @sun
set day.timeOfDay.dayColors 1,1,1,1 1,1,1,1 1,1,1,1
set day.timeOfDay.incr 0
new chaos
pos chaos 2,1,0
add chaos SpriteRenderer
add chaos ChaosCreature
set chaos.ChaosCreature.move &c0 &c1
new chaoscreatureeye chaos
add chaoscreatureeye SpriteRenderer
new Gem
add Gem SpriteRenderer
add Gem clickHarvest
set Gem.clickHarvest.ItemName stone
set Gem.clickHarvest.quantity 1
prefab Gem
new Buildings
new Hut
prefab Hut
new sprout
pos sprout 2,3,0
add sprout SpriteRenderer
add sprout GrowHut
set sprout.GrowHut.sprites &g0 &g1 &g2
set sprout.GrowHut.prefab @Hut
set sprout.GrowHut.add 0,0.5,0
set sprout.GrowHut.max 1
set sprout.GrowHut.increment 0.5
run 2
set robot.energyLevel.currentE 10
new light
pos light 0,4,0
add light SpriteRenderer
add light enlight
set light.enlight.Gem @Gem
run 1");
            // Energy goes from 10 to 60, which is the +50 from the light.
            Assert.Equal(60, Object.FindObjectOfType<energyLevel>().currentE);

            Play.Then("wait 0.6");
            Assert.Null(GameObject.Find("light"));
            clickHarvest gem = Object.FindObjectOfType<clickHarvest>();
            int g = System.Array.IndexOf(gems, gem.ItemName[0]);
            Assert.InRange(g, 0, 7);
            Assert.Equal(new Color(0, g / 10f, 1, 1), gem.GetComponent<SpriteRenderer>().color);
            Assert.Equal(new Vector3(0, 0.75f, 0), gem.transform.position);
            Assert.True(GameObject.Find("chaos").GetComponent<SpriteRenderer>().color.a < 1);
            Assert.Equal("g1", GameObject.Find("sprout").GetComponent<SpriteRenderer>().sprite.name);

            // After 21 more seconds the chaos creature is gone and the sprout has become the
            // building.
            Play.Then("wait 21");
            Assert.Null(GameObject.Find("chaos"));
            Assert.Null(GameObject.Find("sprout"));
            Transform hut = GameObject.Find("Buildings").transform.GetChild(0);
            Assert.Equal("Hut(Clone)", hut.name);
            // The sprout at (2,3,0) plus the offset (0,0.5,0) gives (2,3.5,0).
            Assert.Equal(new Vector3(2, 3.5f, 0), hut.position);
        }
    }
}
