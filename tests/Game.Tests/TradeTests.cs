/*
 * Checks trading with a seeded merchant. Scene builds one script containing the item library, a
 * 24-square inventory, the tower "light", a package prefab, eight trade rows and a sell pager.
 * Tests stock the inventory through InventorySquares.SetItem, given an item, a count and a square
 * index, then click row buttons. They compare the money left, the package dropped at the tower and
 * the coins left as magneticItem pickups. All sums are in copper units.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 15: trade with a space merchant (tradeMenu, its eight SaleItem rows, changeTradePage, colorOnMouseOver).
    public class TradeTests
    {
        // The trade menu with its merchant (seeded), the inventory (24 squares), the tower and its package, the messages.
        static string Scene()
        {
            // The seed makes a parts merchant: it lists fuel and the ship parts, which the library holds with the coins.
            StringBuilder s = new StringBuilder("seed 5" + Play.Letters + Play.Items("fuel", "engine", "shipcockpit", "shipbody", "radio",
                "computer", "glass", "copperwire", "steelplate", "goldcoin", "silvercoin", "coppercoin")
                + Play.Inventory("-20,-20,0") + Play.Messages + @"
new Body
pos Body 100,100,0
new Buildings
new dock
add dock tradeShipDock
new light
pos light 5,-3,0
new package
new image package
add package/image SpriteRenderer
add package clickHarvest
prefab package
new trade
add trade tradeMenu
set trade.tradeMenu.tower @light
set trade.tradeMenu.package @package
");
            // The b rows form the buy side and the s rows the sell side; the first test checks
            // this through SaleItem.buy.
            string[] rows = { "b1", "b2", "b3", "b4", "s1", "s2", "s3", "s4" };
            for (int i = 0; i < rows.Length; i++)
            {
                string r = rows[i];
                s.Append($"new {r} trade\nadd {r} SaleItem\nnew image {r}\nadd {r}/image SpriteRenderer\n");
                foreach (string t in new[] { "gold", "silver", "copper", "qty" })
                    s.Append($"new {t} {r}\nadd {r}/{t} CustomText\nset {r}/{t}.CustomText.spritePrefab @Letter\n");
                // Each row gets a clickable button sprite and is linked to the menu. Buy rows sit
                // at x = -4 and sell rows at x = 4, with y = 4 - 2 * (i % 4). For example, s3 (i =
                // 6) gives 4 - 4 = 0.
                s.Append($"new button {r}\nnew sprite {r}/button\nadd {r}/button/sprite SpriteRenderer\nadd {r}/button/sprite BoxCollider2D\n"
                    + $"add {r}/button/sprite colorOnMouseOver\nset trade.tradeMenu.{r} @{r}\npos {r} {(i < 4 ? -4 : 4)},{4 - 2 * (i % 4)},0\n");
            }
            // nextSell has buybutton set to false, so it pages the sell rows.
            s.Append(@"
new pages trade
new nextSell trade/pages
pos trade/pages/nextSell 4,-5,0
add trade/pages/nextSell BoxCollider2D
add trade/pages/nextSell changeTradePage
set trade/pages/nextSell.changeTradePage.buybutton false
run 2
");
            return s.ToString();
        }

        static SaleItem Row(string name) { return GameObject.Find(name).GetComponent<SaleItem>(); }
        static InventorySquares Inventory() { return Object.FindObjectOfType<InventorySquares>(); }
        /// <summary>
        /// Counts money in copper: a gold coin is worth 100, a silver 10 and a copper 1. For
        /// example, 20 gold gives 2000.
        /// </summary>
        static int Money() { return Inventory().TotalCount("goldcoin") * 100 + Inventory().TotalCount("silvercoin") * 10 + Inventory().TotalCount("coppercoin"); }
        /// <summary>
        /// Gives a row's price in the same copper units, so it can be compared directly with Money.
        /// </summary>
        static int Price(SaleItem r) { return r.costG * 100 + r.costS * 10 + r.costC; }
        static string[] Sells() { return new[] { "s1", "s2", "s3", "s4" }.Select(r => Row(r).item).ToArray(); }
        static string[] Messages()
        {
            // Collects the text of every CustomText on an object named OnlyText, which is where
            // the shown messages are read.
            return Object.FindObjectsOfType<CustomText>().Where(t => t.gameObject.name == "OnlyText").Select(t => t.Text).ToArray();
        }

        [Fact]
        public void BuyingPaysAndDropsThePackageSellingTakesTheItemAndPaysCoinsPagingShowsTheNextRows()
        {
            Play.Run(Scene());
            SaleItem b1 = Row("b1"), s1 = Row("s1");
            Assert.True(b1.buy);
            Assert.False(s1.buy);
            Assert.Equal(b1.costG.ToString(), GameObject.Find("b1").transform.Find("gold").GetComponent<CustomText>().Text);
            Assert.Equal(b1.maxQ.ToString(), GameObject.Find("b1").transform.Find("qty").GetComponent<CustomText>().Text);

            string bought = b1.item;
            int price = Price(b1);
            // Twenty gold in square 0 is 2000 copper. Buying one b1 item lowers Money by its price
            // and drops one package holding one of that item, within 1 unit of the tower.
            Play.Then("call container.InventorySquares.SetItem goldcoin 20 0\nclick b1/button/sprite");
            Assert.Equal(2000 - price, Money());
            clickHarvest package = GameObject.Find("Buildings").GetComponentsInChildren<clickHarvest>().Single();
            Assert.Equal(new[] { bought }, package.ItemName);
            Assert.Equal(new[] { 1 }, package.quantity);
            Assert.True(Vector3.Distance(package.transform.position, GameObject.Find("light").transform.position) < 1);

            string sold = s1.item;
            int pay = Price(s1);
            // One unit of the s1 item is placed in square 5 and sold. The coins paid out are
            // magneticItem pickups at the tower, and they sum to the row's price.
            Play.Then($"call container.InventorySquares.SetItem {sold} 1 5\nclick s1/button/sprite");
            Assert.Equal(0, Inventory().TotalCount(sold));
            magneticItem[] coins = Object.FindObjectsOfType<magneticItem>();
            Assert.Equal(pay, coins.Sum(c => c.quantity[0] * (c.ItemName[0] == "goldcoin" ? 100 : c.ItemName[0] == "silvercoin" ? 10 : 1)));
            Assert.All(coins, c => Assert.True(Vector3.Distance(GameObject.Find("light").transform.position, c.transform.position) < 0.01f));

            string[] page = Sells();
            Play.Then("click trade/pages/nextSell");
            // The next sell page shares no item with the page shown before it.
            Assert.Empty(page.Intersect(Sells()));
        }

        [Fact]
        public void WithoutCoinsOrTheItemNothingChangesHandsAndTheCodesMessageShows()
        {
            Play.Run(Scene());
            int stock = Row("b1").maxQ;
            Play.Then("click b1/button/sprite\nclick s1/button/sprite");
            Assert.Empty(GameObject.Find("Buildings").GetComponentsInChildren<clickHarvest>());
            Assert.Equal(stock, Row("b1").maxQ);
            Assert.Empty(Object.FindObjectsOfType<magneticItem>());
            // With empty hands, both clicks only show messages: no package, no coins and an
            // unchanged stock. The messages are sorted, and the expected strings keep their
            // trailing spaces.
            Assert.Equal(new[] { "Not Enough Funds!  ", "Not Enough Item in inventory! " }, Messages().OrderBy(m => m));
        }

        /// <summary>
        /// Builds one click line per unit of the row's maxQ, read when Clicks is called, so those
        /// clicks trade the whole row away.
        /// </summary>
        static string Clicks(string row) { return string.Concat(Enumerable.Repeat($"click {row}/button/sprite\n", Row(row).maxQ)); }

        // A row bought or sold out leaves the lists shorter than the page; selling all the inventory sells no more than wanted.
        [Fact]
        public void SoldOutRowsLeaveTheLastPageAndTheMerchantTakesNoMoreThanItWants()
        {
            string printed = Play.Run(Scene() + "call container.InventorySquares.SetItem goldcoin 20 0\ncall trade.tradeMenu.SetPage true true\n");
            Assert.Equal("computer", Row("b1").item);
            // Buys all of b1's computers, pages the sell list twice, then puts five computers in
            // square 3 for s1 to take.
            printed += Play.Then(Clicks("b1") + "click trade/pages/nextSell\nclick trade/pages/nextSell\ncall container.InventorySquares.SetItem computer 5 3");
            Assert.Equal("computer", Row("s1").item);
            printed += Play.Then(Clicks("s1"));
            // After both sides have traded computer out, no buy or sell row lists it.
            Assert.DoesNotContain("computer", new[] { "b1", "b2", "b3", "b4" }.Select(r => Row(r).item).Concat(Sells()));
            Assert.DoesNotContain("Exception", printed);

            // wanted is read before selling. Two SellInventory calls on 60 glass still leave 60 -
            // wanted: if wanted were 12, 48 would stay.
            int wanted = Row("s2").maxQ;
            Assert.Equal("glass", Row("s2").item);
            Play.Then("call container.InventorySquares.SetItem glass 60 4\ncall trade.tradeMenu.SellInventory\ncall trade.tradeMenu.SellInventory");
            Assert.Equal(60 - wanted, Inventory().TotalCount("glass"));
        }

        // Change is broken from gold when the rest is under 10; a charge that fails gives back what it took.
        [Fact]
        public void GoldIsBrokenForSmallChangeAndAFailedChargeKeepsTheCoins()
        {
            // One gold and one silver make 110 copper, so paying b2's price needs change from the
            // gold.
            Play.Run(Scene() + Play.Stats + "call trade.tradeMenu.SetPage true true\ncall container.InventorySquares.SetItem goldcoin 1 0\ncall container.InventorySquares.SetItem silvercoin 1 1\nclick b2/button/sprite");
            Assert.Equal(110 - Price(Row("b2")), Money());

            // a full inventory has no room for some of the change, which waits as pickups at the robot
            Play.Then("call container.InventorySquares.SetItem goldcoin 2 0\n" + string.Concat(Enumerable.Range(1, 23).Select(i => $"call container.InventorySquares.SetItem radio 1 {i}\n"))
                + "click b2/button/sprite");
            // Buildings holds exactly one package after this second click.
            Assert.Single(GameObject.Find("Buildings").GetComponentsInChildren<clickHarvest>());
            // The two gold (200 copper) are all accounted for by inventory coins plus silver and
            // copper pickups; gold pickups are not counted.
            Assert.Equal(200, Money() + Object.FindObjectsOfType<magneticItem>().Sum(c => c.quantity[0] * (c.ItemName[0] == "silvercoin" ? 10 : 1)));
        }
    }
}
