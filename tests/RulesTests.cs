/*
 * Checks the numeric rules behind the jobs: levelling from experience, passive upgrade costs and
 * progress, loading a save with parts removed, the generator's pools, combo growth and drain, star
 * ratings, the health timer, eating, and tool prices. Most tests reopen a scene with
 * Game.Returning, whose optional callback adjusts the player first. They then read values through
 * the scene's components or its displayed texts.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using GeneralScripts;
using GeneralScripts.Logic;
using GeneralScripts.Model;
using GeneralScripts.Model.Save;
using TapSceneScripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules and branches that the jobs rest on.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void ExperienceRaisesOneLevelPerGainOnlyPastTheRequirement()
        {
            // Each assignment to Experience raises Level by at most one: 175 keeps level 1, 176
            // gives level 2, and even 5000 only reaches level 3.
            var player = new PlayerLogic().CreateNewPlayer();
            player.Level = 1;
            player.Experience = 175;
            Assert.Equal(1, player.Level);
            player.Experience = 176;
            Assert.Equal(2, player.Level);
            player.Experience = 5000;
            Assert.Equal(3, player.Level);
            // Level 3 carries a MaxLife of 110, and level 9 a TapDifficulty of 0.65.
            Assert.Equal(110, player.MaxLife);
            player.Level = 9;
            Assert.Equal(0.65f, player.TapDifficulty);
        }

        [Fact]
        public void PassiveCostsProgressAndNextItems()
        {
            Game.Start("LoadingScene");
            var player = Game.Player;
            var clothes = new ClothesLogic();
            // GetUpgradeCost(10) is 42, and with nothing upgraded the next clothes item is set2.
            Assert.Equal(42, clothes.GetUpgradeCost(10));
            Assert.Equal("set2", clothes.Next.Name);

            player.Passives.ClothLevel = 2;
            // ClothLevel 2 stands at two thirds progress, and the next upgrade costs exactly 18:
            // 17 money is refused, 18 succeeds and leaves 0, and progress reaches 1.
            Assert.Equal(2f / 3, clothes.Progress, 3);
            player.Money = 17;
            Assert.False(clothes.UpgradeItem());
            player.Money = 18;
            Assert.True(clothes.UpgradeItem());
            Assert.Equal(0, player.Money);
            Assert.Equal(1, clothes.Progress);

            // An item above the player's level is not current even when acquired.
            player.Clothes[1].Acquired = true;
            Assert.Equal("set1", clothes.Current.Name);
            player.Level = 2;
            Assert.Equal("set2", clothes.Current.Name);
            Assert.Equal("set3", clothes.Next.Name);

            var shelters = new SheltersLogic();
            // With every shelter acquired at level 60, there is no next shelter and progress is
            // complete.
            player.Shelters.ForEach(s => s.Acquired = true);
            player.Level = 60;
            Assert.Null(shelters.Next);
            Assert.Equal(1, shelters.Progress);
            player.Passives.ShelterLevel = 2;
            // The increase follows MaxLife, 395 at level 60.
            Assert.Equal(3 * 0.5 / 2000 * 395, shelters.HealthRegenBonus, 3);
        }

        [Fact]
        public void LoadingKeepsDefaultsForMissingPartsAndCreditsNoTimeWithoutALeaveTime()
        {
            Game.Start("LoadingScene");
            // These values are saved on quit and read back from playerprefs.json, where the whole
            // game state is one JSON string under the gameState key.
            Game.Player.AdBonusTime = 50;
            Game.Player.ToolGroups[0].Tools[2].Level = 4;
            Engine.Quit();
            var prefs = JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(File.ReadAllText("playerprefs.json"));
            var save = JsonUtility.FromJson<GameSaveData>(prefs["gameState"]);
            // A zero leave time, a removed first tool and an upgraded second clothes item test how
            // loading fills gaps and maps flags.
            save.leaveTime = 0;
            save.tools.RemoveAt(0);
            save.clothes[1].upgraded = true;
            prefs["gameState"] = JsonUtility.ToJson(save);

            Game.Start("LoadingScene", JsonSerializer.Serialize(prefs));

            // The ad bonus time loads back as 49 at whole-unit precision. The removed tool falls
            // back to level 1, tool 2 keeps level 4, the upgraded flag becomes Acquired, and
            // collected food is the single default Apple.
            Assert.Equal(49, Game.Player.AdBonusTime, 0);
            Assert.Equal(1, Game.Player.ToolGroups[0].Tools[0].Level);
            Assert.Equal(4, Game.Player.ToolGroups[0].Tools[2].Level);
            Assert.True(Game.Player.Clothes[1].Acquired);
            Assert.Equal("Apple", Assert.Single(Game.Player.CollectedFood).name);
        }

        [Fact]
        public void TheGeneratorPoolsOnlyItemsOfTheLevelAndContainerAndSplitsTheRange()
        {
            Game.Returning("TapScene");
            var pool = Game.Find("TapController").GetComponent<TapItemsGenerator>().TapRangesPool;
            // Each range's pool holds copies of one kind, so the first copy's name, without its
            // clone suffix, names the range.
            var kinds = pool.Select(r => r.TappablesPool[0].name.Replace("(Clone)", "")).ToList();
            Assert.Equal(new[] { "Trash", "Bottle", "Can", "Apple" }.OrderBy(k => k), kinds.OrderBy(k => k));
            // The Trash range ends at the player's TapDifficulty, and the ranges rise in order
            // with the last ending at 1.
            Assert.Equal(Game.Player.TapDifficulty, pool.Single(r => kinds[pool.IndexOf(r)] == "Trash").Range, 3);
            Assert.Equal(1, pool.Last().Range, 3);
            Assert.Equal(pool.Select(r => r.Range).OrderBy(r => r), pool.Select(r => r.Range));
            // Level 1 gives the negatives 0.4 of the range: 16 of 40 copies.
            Assert.Equal(16, pool.Single(r => r.TappablesPool[0].name == "Trash(Clone)").TappablesPool.Count);

            // At level 5 with ContainerLevel 101 no kind is pooled, so the list is empty.
            Game.Returning("TapScene", p => { p.Level = 5; p.Passives.ContainerLevel = 101; });
            kinds = Game.Find("TapController").GetComponent<TapItemsGenerator>().TapRangesPool.Select(r => r.TappablesPool[0].name).ToList();
            Assert.Empty(kinds);
        }

        [Fact]
        public void TheComboGrowsSlowerAtHigherCombosBreaksOnABadTapAndDrains()
        {
            Game.Returning("TapScene");
            var combo = Game.Find("ComboBar").GetComponent<ComboBarScript>();
            // Good taps raise the combo to 1, 2 and 3, a fourth good tap holds it at 3, and one
            // bad tap drops it back to 1.
            Assert.Equal(1, combo.HandleTapCombo(true));
            Assert.Equal(2, combo.HandleTapCombo(true));
            Assert.Equal(3, combo.HandleTapCombo(true));
            Assert.Equal(3, combo.HandleTapCombo(true));
            Assert.Equal(1, combo.HandleTapCombo(false));

            combo.HandleTapCombo(true);
            combo.HandleTapCombo(true);
            // After two more good taps, five of the ten ComboSlice objects exist. Five seconds
            // later the combo has drained to 1 while all ten slices exist, and after ten more
            // seconds only one remains.
            Assert.Equal(5, Enumerable.Range(1, 10).Count(i => Game.Find($"ComboSlice{i}") != null));
            Engine.Run(5);
            Assert.Equal(1, combo.CurrentCombo);
            Assert.Equal(10, Enumerable.Range(1, 10).Count(i => Game.Find($"ComboSlice{i}") != null));
            Engine.Run(10);
            Assert.Equal(1, Enumerable.Range(1, 10).Count(i => Game.Find($"ComboSlice{i}") != null));
        }

        [Fact]
        public void StarsRateTheCatchesAndTheLevelBarShowsProgress()
        {
            // Each call reopens TapScene with the given life and 300 experience, records the
            // catches and possible catches, and reads the Stars integer from the animator.
            int Stars(float caught, int possible, bool lost, float life)
            {
                Game.Returning("TapScene", p => { p.Life = life; p.Experience = 300; });
                var count = Game.Find("TapController").GetComponent<CountAchivements>();
                count.catchCount = caught;
                for (var i = 0; i < possible; i++)
                    count.AddPossibleCatch();
                count.lost = lost;
                count.DisplayAchivements();
                return Game.Get<Animator>("Stars").GetInteger("Stars");
            }

            // Catching 0, 5, 6 and 9 of 10 gives 0, 1, 2 and 3 stars, while a lost round with no
            // life takes 9 of 10 down to 2.
            Assert.Equal(0, Stars(0, 10, false, 50));
            Assert.Equal(1, Stars(5, 10, false, 50));
            Assert.Equal(2, Stars(6, 10, false, 50));
            Assert.Equal(3, Stars(9, 10, false, 50));
            Assert.Equal(2, Stars(9, 10, true, 0));
            // Experience 300 lies 125 of 225 into level 2.
            Assert.Equal(5, Enumerable.Range(1, 10).Count(i => Game.Get<Image>($"LevelBar{i}").gameObject.activeSelf));
        }

        [Fact]
        public void TheHealthTimerCountsToTheNextSegmentAndHidesAboveHalf()
        {
            // With life at 40, the timer shows one second to the next segment.
            Game.Returning("HoboScene", p => p.Life = 40);
            Assert.Equal("0:01", Game.Text("HealthTimer"));

            var health = Game.Find("HealthBar").GetComponent<HealthScript>();
            // Healing 500 caps life at MaxLife; a second later the timer is gone and all five Life
            // icons exist.
            health.HandleHealthChange(500, true);
            Assert.Equal(Game.Player.MaxLife, Game.Player.Life);
            Engine.Run(1);
            Assert.Null(Game.Find("HealthTimer"));
            Assert.Equal(5, Enumerable.Range(1, 5).Count(i => Game.Find($"Life{i}") != null));

            // Damage of 90 brings up both LackOfLife and HealthFrame.
            health.HandleHealthChange(90, false);
            Assert.NotNull(Game.Find("LackOfLife"));
            Assert.NotNull(Game.Find("HealthFrame"));
        }

        [Fact]
        public void FoodCanNotBeEatenAtFullLifeAndAStackShrinksByOne()
        {
            Game.Returning("HoboScene", p => p.Life = p.MaxLife);
            // At full life the Eat button is disabled once the food panel opens.
            Game.Do("click Food");
            Assert.False(Game.Get<Button>("Eat").interactable);

            // Eating from a stack of 3 leaves 2, shown in FoodCount, and with life still below
            // maximum Eat stays enabled.
            Game.Returning("HoboScene", p => { p.Life = 50; p.CollectedFood[0].count = 3; });
            Game.Do("click Food");
            Game.Do("click FoodCard");
            Game.Do("click Eat");
            Assert.Equal(2, Game.Player.CollectedFood[0].count);
            Assert.Equal("2", Game.Text("FoodCount"));
            Assert.True(Game.Get<Button>("Eat").interactable);
        }

        [Fact]
        public void ToolPricesRiseEveryFiveLevelsAndBuyTimeCountsMinutesAndHalfMinutes()
        {
            // Level 4 costs 200 and level 5 costs 500.
            Assert.Equal(200, new Tool { Level = 4 }.UpgradePrice);
            Assert.Equal(500, new Tool { Level = 5 }.UpgradePrice);

            // With no money, both buying time and upgrading the first tool are disabled.
            Game.Returning("HoboScene", p => { p.Level = 4; p.Money = 0; p.ToolGroups[0].Tools[0].regenerationTime = 150; });
            Game.Do("click Tools");
            // 2:30: 50 for the minutes, 15 for the half minute, 5 for level 1.
            Assert.Equal("70", Game.Text("CoffeeBuyTimePrice"));
            Assert.False(Game.Get<Button>("CoffeeBuyTime").interactable);
            Assert.False(Game.Get<Button>("CoffeeUpgrade").interactable);
        }
    }
}
