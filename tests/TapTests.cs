/*
 * Plays the tap round through its player-facing jobs: falling items, taps on each kind, dragging,
 * tools, pausing, losing, and the result screen with its payments and level-up. Every test
 * re-enters TapScene through Game.Returning. It then drives the round with Engine.Frame, with
 * Engine.Run for seconds of game time, and with Game.Tap, Game.Drop and Game.Do commands. Score
 * and Generator look up TapController again on each use, so they refer to the controller of
 * whichever scene is open.
 */
using System.Linq;
using TapSceneScripts;
using TapSceneScripts.Logic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the tap round: falling items and taps, drags, tools, pause and the result.
    /// </summary>
    public class TapTests
    {
        private static ScoreLogic Score => Game.Find("TapController").GetComponent<ScoreLogic>();
        private static TapItemsGenerator Generator => Game.Find("TapController").GetComponent<TapItemsGenerator>();

        [Fact]
        public void ItemsFallTheClockRunsAndATapScoresWithComboAndText()
        {
            Game.Returning("TapScene");
            // Two seconds in, active items exist, one more frame moves the first one lower, and
            // the clock has drained to between 0.85 and 0.95.
            Engine.Run(2);
            var falling = Generator.TapRangesPool.SelectMany(r => r.TappablesPool).Where(i => i.activeSelf).ToList();
            Assert.NotEmpty(falling);
            var y = falling[0].transform.position.y;
            Engine.Frame();
            Assert.True(falling[0].transform.position.y < y);
            Assert.InRange(Game.Get<Image>("Clock").fillAmount, 0.85f, 0.95f);
            // The walls stand just outside the 5.625 wide screen, at its top.
            Assert.Equal(new Vector3(-3.3125f, 5), Game.Find("LeftWall(Clone)").transform.position);
            Assert.Equal(new Vector3(3.3125f, 5), Game.Find("RightWall(Clone)").transform.position);
            // An item thrown at a wall low on the screen stays on it, against the wall's inner side.
            var thrown = Game.Drop("Can");
            thrown.transform.position = new Vector3(0, -3);
            // At 20 along x for half a second, the can reaches the right wall.
            thrown.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 0);
            Engine.Run(0.5f);
            Assert.Equal(2.8125f - 0.3f, thrown.transform.position.x, 2);

            // The first bottle is worth 5, counts as one bottle and shows 5 in the first tap text.
            // The second comes with combo 2 and adds 10, bringing the score to 15.
            var bottle = Game.Tap("Bottle");

            Assert.False(bottle.activeSelf);
            Assert.Equal(5, Score.score);
            Assert.Equal(1, Score.GetCollectedBottleNumber());
            Assert.Equal("5", Game.Text("TapText1"));
            Game.Tap("Bottle");
            Assert.Equal("2", Game.Text("Combo"));
            Assert.Equal(15, Score.score);
            Assert.Equal("15", Game.Text("Score"));
        }

        [Fact]
        public void EachKindOfItemDoesItsThingWhenTapped()
        {
            Game.Returning("TapScene", p => { p.Level = 5; p.Passives.ContainerLevel = 4; p.Life = 80; });
            Game.Tap("Can");
            Assert.Equal(1, Score.GetCollectedCanNumber());

            var money = Game.Player.Money;
            Game.Tap("Coin");
            // A coin adds 25 money directly.
            Assert.Equal(money + 25, Game.Player.Money);

            Game.Tap("Sausage");
            Game.Tap("Sausage");
            // Two sausages stack into one food entry with a count of 2.
            Assert.Equal(2, Score.CollectedFoodList.Single(f => f.name == "Sausage").count);

            // A super bottle counts as a single bottle.
            Game.Tap("SuperBottle");
            Assert.Equal(1, Score.GetCollectedBottleNumber());

            var life = Game.Player.Life;
            // Trash takes 5 life, resets the combo to 1 and leaves the camera moved off x 0.
            Game.Tap("Trash");
            Assert.Equal(life - 5, Game.Player.Life, 1);
            Assert.Equal("1", Game.Text("Combo"));
            Assert.NotEqual(0, Camera.main.transform.position.x);

            // A brick stays active when tapped, so the test switches it off itself to keep it out
            // of the later search for a moving item.
            var brick = Game.Tap("Brick");
            Assert.True(brick.activeSelf);
            brick.SetActive(false);

            // Ice shows IceEffect and moves itself past x -20. Other items then stand still for a
            // second, and the effect is gone within 2.1 seconds.
            var ice = Game.Tap("Ice");
            Assert.NotNull(Game.Find("IceEffect"));
            Assert.True(ice.transform.position.x < -20);
            var frozen = Generator.TapRangesPool.SelectMany(r => r.TappablesPool).First(i => i.activeSelf && i != ice);
            var at = frozen.transform.position;
            Engine.Run(1);
            Assert.Equal(at.y, frozen.transform.position.y);
            Engine.Run(1.1f);
            Assert.Null(Game.Find("IceEffect"));

            life = Game.Player.Life;
            var score = Score.score;
            // A bomb costs 30 life, disappears and takes 10 from the score, never going below 0.
            var bomb = Game.Tap("Bomb");
            Assert.Equal(life - 30, Game.Player.Life, 1);
            Assert.False(bomb.activeSelf);
            Assert.Equal(System.Math.Max(0, score - 10), Score.score);
        }

        [Fact]
        public void NoLifeLeftEndsTheRoundWithTheLostPanel()
        {
            Game.Returning("TapScene", p => p.Life = 3);
            // Trash costs 5, so life 3 ends at exactly 0 rather than below it, and a frame later
            // the generator has stopped.
            Game.Tap("Trash");
            Engine.Frame();

            Assert.Equal(0, Game.Player.Life);
            Assert.False(Generator.isGenerating);
            // The Lost panel comes first with SellAndPlay disabled; only LostOk opens the result,
            // and the round is recorded as lost.
            Assert.NotNull(Game.Find("Lost"));
            Assert.Null(Game.Find("ResultCanvas"));
            Assert.False(Game.Get<Button>("SellAndPlay").interactable);

            Game.Do("click LostOk");
            Assert.NotNull(Game.Find("ResultCanvas"));
            Assert.True(Game.Find("TapController").GetComponent<CountAchivements>().lost);
        }

        [Fact]
        public void ALongPressDragsAnItemAndTapsItOnRelease()
        {
            Game.Returning("TapScene");
            var can = Game.Drop("Can");
            // Dragging from screen point 540,960 to 540,480 carries the can and taps it on
            // release. It counts as one can worth 2, its value text appears at y -2.5, and its
            // collider is left as a non-trigger.
            Game.Do("drag 540 960 540 480");

            Assert.False(can.activeSelf);
            Assert.Equal(1, Score.GetCollectedCanNumber());
            Assert.Equal(2, Score.score);
            Assert.Equal(-2.5f, Game.Find("TapValue1").transform.position.y, 2);
            Assert.False(can.GetComponent<BoxCollider2D>().isTrigger);
        }

        [Fact]
        public void ToolsSlowBlockAndClearThenTheirSlotShadeDrainsAndTheCooldownStarts()
        {
            Game.Returning("TapScene", p => p.Level = 15);
            // At level 15, the first tool slows the generator to 0.6, shades slot 1 and sets the
            // tool's cooldown to 120.
            Game.Do("click UseTool 1");
            Engine.Frame();

            Assert.NotNull(Game.Find("CoffeeEffect"));
            Assert.Equal(0.6f, Generator.SlowMultiplier);
            Assert.NotNull(Game.Find("ToolSlot1Shade"));
            Assert.Equal(120, Game.Player.ToolGroups[0].Tools[0].regenerationTime, 0);

            Game.Do("click UseTool 2");
            // The board appears near y -2 and stops a dropped can.
            Assert.Equal(-2, Game.Find("BoardTool(Clone)").transform.position.y, 1);
            var can = Game.Drop("Can");
            Engine.Run(2);
            // It rests on the board's top (-1.85), half its height above.
            Assert.Equal(-1.55f, can.transform.position.y, 2);

            Game.Do("click UseTool 3");
            var spray = Game.Find("SprayTool(Clone)");
            var trash = Game.Drop("Trash");
            // Trash placed on the spray is gone after one frame.
            trash.transform.position = spray.transform.position;
            Engine.Frame();
            Assert.False(trash.activeSelf);

            // Six seconds later every tool effect has ended and the multiplier is back at 1.
            Engine.Run(6);
            Assert.Equal(1, Generator.SlowMultiplier);
            Assert.Null(Game.Find("CoffeeEffect"));
            Assert.Null(Game.Find("ToolSlot1Shade"));
            Assert.Null(Game.Find("CoffeeTool(Clone)"));
            // The board is gone and the can falls on.
            Assert.True(can.transform.position.y < -3);
        }

        [Fact]
        public void PauseStopsTimeAndLeavingGoesHome()
        {
            Game.Returning("TapScene");
            Game.Do("click Pause");
            // Pausing sets timeScale to 0, so a second of Engine.Run leaves the clock unchanged.
            Assert.Equal(0, Time.timeScale);
            var clock = Game.Get<Image>("Clock").fillAmount;
            Engine.Run(1);
            Assert.Equal(clock, Game.Get<Image>("Clock").fillAmount);

            Game.Do("click Resume");
            Assert.Equal(1, Time.timeScale);
            Assert.Null(Game.Find("ReturnPanel"));

            Game.Do("click Pause");
            // Leaving from the pause panel restores timeScale to 1 and goes home, where the Play
            // object exists.
            Game.Do("click Leave");
            Assert.Equal(1, Time.timeScale);
            Assert.NotNull(Game.Find("Play"));
        }

        [Fact]
        public void TheResultPaysForBottlesAndCansAndSellingGoesHome()
        {
            Game.Returning("TapScene", p => p.Money = 10);
            Game.Tap("Bottle");
            Game.Tap("Bottle");
            Game.Tap("Apple");
            // Twenty-four seconds end the round and open the result.
            Engine.Run(24);

            Assert.NotNull(Game.Find("ResultCanvas"));
            // Two bottles at 5 each pay 10, shown as ResultMoney, and raise money from 10 to 20.
            // The apple joins the existing Apple stack, making 2, while the result lists it once
            // with count 1.
            Assert.Equal("2", Game.Text("Bottles"));
            Assert.Equal("x5", Game.Text("BottlePrice"));
            Assert.Equal(20, Game.Player.Money);
            Assert.Equal(2, Game.Player.CollectedFood.Single(f => f.name == "Apple").count);
            Assert.Equal("GeneralSprites/Apple", Game.Sprite("Collected1"));
            Assert.Equal("1", Game.Text("CollectedCount1"));
            Assert.Null(Game.Find("Collected2"));
            Assert.Equal("10", Game.Text("ResultMoney"));

            // After selling, the home screen shows the new total of 20.
            Game.Do("click Sell");
            Engine.Frame();
            Assert.Equal("20", Game.Text("Money"));
        }

        [Fact]
        public void SellAndPlayOpensAnotherRound()
        {
            Game.Returning("TapScene");
            Engine.Run(24);
            // Two frames after SellAndPlay a new TapController is running and the result is gone.
            Game.Do("click SellAndPlay");
            Engine.Frame();
            Engine.Frame();

            Assert.NotNull(Game.Find("TapController"));
            Assert.Null(Game.Find("ResultCanvas"));
        }

        [Fact]
        public void PaymentsGrowWithLevelAndDoubleWithTheAdBonus()
        {
            Game.Returning("TapScene", p => { p.Level = 10; p.Money = 0; });
            Game.Tap("Bottle");
            Game.Tap("Can");
            Engine.Run(24);
            // (int)(5 * 1.3) for the bottle, (int)(2 * 1.7) for the can.
            Assert.Equal(6 + 3, Game.Player.Money);
            Assert.Equal("x6", Game.Text("BottlePrice"));

            Game.Returning("TapScene", p => { p.Level = 10; p.Money = 0; p.AdBonusTime = 100; });
            Game.Tap("Bottle");
            Game.Tap("Can");
            Engine.Run(24);
            // The ad bonus doubles both payments, so the bottle price shows x12 and the can price
            // x6.
            Assert.Equal(2 * (6 + 3), Game.Player.Money);
            Assert.Equal("x12", Game.Text("BottlePrice"));
            Assert.Equal("x6", Game.Text("CanPrice"));
        }

        [Fact]
        public void ALevelUpShowsItsPanelAndTheItemItUnlocks()
        {
            // After two bottles and the end of the round, a player who started at 170 experience
            // is at level 2. The panel shows lvl 2 with the set2 icon and sets
            // HoboDialogController.passiveUnlocked.
            Game.Returning("TapScene", p => p.Experience = 170);
            Game.Tap("Bottle");
            Game.Tap("Bottle");
            Engine.Run(24);

            Assert.Equal(2, Game.Player.Level);
            Assert.NotNull(Game.Find("LevelUp"));
            Assert.Equal("lvl 2", Game.Text("NewLevel"));
            Assert.NotNull(Game.Find("NewItem"));
            Assert.Equal("GeneralSprites/Passives/set2_folded", Game.Sprite("NewItemIcon"));
            Assert.True(HoboDialogController.passiveUnlocked);

            // Closing the level-up panel reveals the result screen.
            Game.Do("click LevelUpOk");
            Assert.NotNull(Game.Find("ResultCanvas"));
            Assert.Null(Game.Find("LevelUp"));
        }
    }
}
