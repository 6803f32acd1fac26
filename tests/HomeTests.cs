/*
 * Checks the start, splash, new-hobo and home screens end to end. Each test opens a scene with
 * Game.Start for a fresh player, or with Game.Returning and a tweak to the player. It then drives
 * the scene with Game.Do commands such as "click", "set" and "type", with Game.Tap, and with
 * Engine.Run and Engine.Frame to let game time pass. The checks read the Player model, plus the
 * texts, sprites and presence of objects looked up by name. Saving is checked through the
 * playerprefs.json file that Engine.Quit writes, which is edited and handed to a second
 * Game.Start.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using GeneralScripts.Model.Save;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the start, the splash, the new-hobo screen and the home screen.
    /// </summary>
    public class HomeTests
    {
        [Fact]
        public void FirstStartSeedsANewPlayer()
        {
            Game.Start("LoadingScene");

            // A fresh player starts below full life, with 15 money, a single Apple and FirstGame
            // set; the last argument is the number of decimals Life is compared to.
            Assert.Equal(95, Game.Player.Life, 1);
            Assert.Equal(15, Game.Player.Money);
            Assert.Equal("Apple", Assert.Single(Game.Player.CollectedFood).name);
            Assert.True(Game.Player.FirstGame);
        }

        [Fact]
        public void QuittingSavesAndTheNextStartCreditsTheTimeAway()
        {
            Game.Start("LoadingScene");
            Game.Player.Money = 40;
            Game.Player.FirstGame = false;
            Game.Player.Life = 50;
            Game.Player.AdBonusTime = 300;
            Game.Player.ToolGroups[0].Tools[0].regenerationTime = 100;
            Game.Player.ToolGroups[0].Tools[1].regenerationTime = 500;
            // Quitting writes the store, and the test reads the JSON string under gameState back
            // with JsonUtility.
            Engine.Quit();

            var prefs = JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(File.ReadAllText("playerprefs.json"));
            var save = JsonUtility.FromJson<GameSaveData>(prefs["gameState"]);
            Assert.Equal(40, save.money);
            // Moving leaveTime 120 seconds back, in FileTime units, makes the next start credit
            // two minutes away.
            save.leaveTime = DateTime.Now.AddSeconds(-120).ToFileTime();
            // A save made before the last clothes set was added still restores the shelters.
            save.clothes.RemoveAt(save.clothes.Count - 1);
            save.shelters[1].upgraded = true;
            prefs["gameState"] = JsonUtility.ToJson(save);
            // The edited store goes to the second start as its prefs text, so that start sees two
            // minutes away, one clothes set fewer and the second shelter upgraded.
            Game.Start("LoadingScene", JsonSerializer.Serialize(prefs));

            Assert.Equal(40, Game.Player.Money);
            // 300 - 120 - 1 gives 179, and the cooldown of 100 ends at 0 instead of going to -21.
            Assert.Equal(179, Game.Player.AdBonusTime, 0);
            Assert.Equal(0, Game.Player.ToolGroups[0].Tools[0].regenerationTime);
            // The first game second ticks at once.
            Assert.Equal(379, Game.Player.ToolGroups[0].Tools[1].regenerationTime, 0);
            // 121 seconds, the 120 away plus the first tick, at 0.025 life a second add 3.025 to
            // the 50.
            Assert.Equal(50 + 121 * 0.025, Game.Player.Life, 1);
            Assert.False(Game.Player.FirstGame);
            // The upgraded flag of the second saved shelter comes back as Acquired.
            Assert.True(Game.Player.Shelters[1].Acquired);
        }

        [Fact]
        public void EachGameSecondCountsDownAndRegeneratesLifeUpToMaxLife()
        {
            Game.Start("LoadingScene");
            Game.Player.AdBonusTime = 10;
            Game.Player.ToolGroups[0].Tools[0].regenerationTime = 5;
            Game.Player.Life = 50;

            // Three game seconds take 10 to 7 and 5 to 2, and life gains 3 × 0.025.
            Engine.Run(3);

            Assert.Equal(7, Game.Player.AdBonusTime);
            Assert.Equal(2, Game.Player.ToolGroups[0].Tools[0].regenerationTime);
            // The regeneration follows the loaded player's MaxLife, 100 at level 1.
            Assert.Equal(50 + 3 * 0.5 / 2000 * 100, Game.Player.Life, 3);

            // From 0.01 below the cap, one second's 0.025 would overshoot, so Life must end
            // exactly at MaxLife.
            Game.Player.Life = Game.Player.MaxLife - 0.01f;
            Engine.Run(1);
            Assert.Equal(Game.Player.MaxLife, Game.Player.Life);
        }

        [Fact]
        public void SplashRevealsItsSeedsThenOpensTheHomeScreen()
        {
            Game.Start("LoadingScene");
            // Right after start only the first seed shows; one second reveals the third, and Play
            // appears only after 2.5 s in all.
            Assert.NotNull(Game.Find("Seed1"));
            Assert.Null(Game.Find("Seed2"));

            Engine.Run(1);
            Assert.NotNull(Game.Find("Seed3"));
            Assert.Null(Game.Find("Play"));

            Engine.Run(1.5f);
            Assert.NotNull(Game.Find("Play"));
        }

        [Fact]
        public void NewHoboPicksHairNameAndLocationThenBegins()
        {
            Game.Start("InitialScene");
            Game.Do("click Left");
            Assert.Equal("InitialScene/hairModel3", Game.Sprite("Hobo"));
            Game.Do("click Right");
            Game.Do("click Right");
            Assert.Equal(2, Game.Player.hoboModel.hairColourVersion);

            Game.Do("set Location POLAND");
            Assert.Equal("POLAND", Game.Text("SelectedLocation"));

            // Begin with no name typed leaves the screen open; after a name the button's sprite
            // turns active, and Begin moves on to the home screen and clears FirstGame.
            Game.Do("click Begin");
            Assert.NotNull(Game.Find("Begin"));
            Game.Do("type Name Stefan");
            Assert.Equal("InitialScene/nextButtonActive", Game.Sprite("Begin"));
            Game.Do("click Begin");

            Assert.NotNull(Game.Find("Play"));
            Assert.False(Game.Player.FirstGame);
            Assert.Equal("Stefan", Game.Player.hoboModel.name);
        }

        [Fact]
        public void ClearingTheNameTakesBeginAwayAndAReturningPlayerSkipsTheScreen()
        {
            Game.Start("InitialScene");
            Game.Do("type Name Stefan");
            Game.Do("type Name Stefano");
            // Typing with no text clears the name, so Begin goes back to its inactive sprite and
            // does nothing.
            Game.Do("type Name");
            Assert.Equal("InitialScene/nextButtonUnactive", Game.Sprite("Begin"));
            Game.Do("click Begin");
            Assert.NotNull(Game.Find("Begin"));

            // A returning player is sent on to the home screen after one frame, keeping the hair
            // colour set in the tweak.
            Game.Returning("InitialScene", p => p.hoboModel.hairColourVersion = 3);
            Engine.Frame();
            Assert.NotNull(Game.Find("Play"));
            Assert.Equal(3, Game.Player.hoboModel.hairColourVersion);
        }

        [Fact]
        public void HomeScreenShowsAcquiredItemsAndPlacesAnUnlockedOneByAClick()
        {
            Game.Returning("HoboScene", p => p.Shelters[1].Acquired = true);

            // Only the second shelter is acquired, so its flowerpot shows with the unlocked sprite
            // and the window is absent; a click places it with an effect, while the trash can
            // stays locked.
            Assert.NotNull(Game.Find("flowerpot1"));
            Assert.Null(Game.Find("window"));
            Assert.Equal("MainScene/SceneElements/flowerpot1_unlocked", Game.Sprite("flowerpot1"));

            Game.Do("click flowerpot1");

            Assert.True(Game.Player.Shelters[1].CollectedOnTheScene);
            Assert.Equal("MainScene/SceneElements/flowerpot1", Game.Sprite("flowerpot1"));
            Assert.NotNull(Game.Find("flowerpot1Effect"));
            Assert.Equal("MainScene/SceneElements/trash_can_locked", Game.Get<SceneElement>("trash_can").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void PlayOpensTheTapRoundOrTheHoboAsksForFood()
        {
            // Life 4 is too low to play, so the hobo answers instead and no tap round opens; with
            // Life 50 the same click loads the round.
            Game.Returning("HoboScene", p => p.Life = 4);
            Game.Do("click Play");
            Engine.Frame();
            Assert.Contains("low on life", Game.Text("HoboSays"));
            Assert.Null(Game.Find("TapController"));

            Game.Player.Life = 50;
            Game.Do("click Play");
            Engine.Frame();
            Assert.NotNull(Game.Find("TapController"));
        }

        [Fact]
        public void ClickingTheHoboShowsARandomSpeechBubbleThatGoesAway()
        {
            Game.Returning("HoboScene");
            Game.Do("click Hobo");
            Engine.Frame();

            // The shown line must be one of the bubble's own list, since the pick is random; five
            // seconds later the bubble is gone.
            var texts = Game.Find("SpeechBubble(Clone)").GetComponent<Scripts.HoboTexts>().hoboTexts;
            Assert.Contains(Game.Text("Speech"), texts);

            Engine.Run(5);
            Assert.Null(Game.Find("SpeechBubble(Clone)"));
        }

        [Fact]
        public void MoneyLabelAndHealthBarWithItsTimer()
        {
            Game.Returning("HoboScene", p => { p.Money = 77; p.Life = 47; });

            Assert.Equal("77", Game.Text("Money"));
            // Life 47 of 100 fills two of the five 20-life segments.
            Assert.Equal(2, Enumerable.Range(1, 5).Count(i => Game.Find($"Life{i}") != null));
            Assert.NotNull(Game.Find("HealthTimer"));
            // 60 is the next segment: 13 life at 0.025 a second is 520 s, plus one.
            Assert.Equal("8:41", Game.Text("HealthTimer"));

            // Falling to half in a round shows the timer, counting down: the trash leaves 47 and
            // the seconds since regenerate a little.
            Game.Returning("TapScene", p => p.Life = 52);
            Game.Tap("Trash");
            Engine.Run(1);
            Assert.Equal("8:39", Game.Text("HealthTimer"));
            Engine.Run(1);
            Assert.Equal("8:38", Game.Text("HealthTimer"));
        }

        [Fact]
        public void TutorialWalksItsTenSteps()
        {
            Game.Start("HoboScene");
            // On a first game Play stays disabled until the tutorial's nine clicks are done; after
            // that Food is left disabled and FirstGame is cleared.
            Assert.False(Game.Get<Button>("Play").interactable);
            foreach (var step in new[] { "Passives", "PassivesBack", "fence", "Tools", "ToolsBack", "Food", "FoodBack", "Stats", "StatsBack" })
                Game.Do("click " + step);

            Assert.StartsWith("All right, done", Game.Text("TutorialText"));
            Assert.False(Game.Player.FirstGame);
            Assert.True(Game.Get<Button>("Play").interactable);
            Assert.False(Game.Get<Button>("Food").interactable);
        }

        [Fact]
        public void SavedVolumesApplyAndSettingsSetThemAndOpenLinks()
        {
            // The saved musicVolume is applied to the Music source on load; the sliders then set
            // the player's music volume and the global AudioListener volume.
            Game.Returning("HoboScene", p => p.musicVolume = 0.3f);
            var music = Game.Get<AudioSource>("Music");
            Assert.True(music.isPlaying);
            Assert.Equal(0.3f, music.volume);

            Game.Do("click Settings");
            Game.Do("set MusicVolume 0.8");
            Game.Do("set SoundVolume 0.1");
            Assert.Equal(0.8f, Game.Player.musicVolume);
            Assert.Equal(0.8f, music.volume);
            Assert.Equal(0.1f, AudioListener.volume);

            // OpenURL prints "Opening " and the URL, so standard output is captured and restored
            // before the check, and six https lines are counted, one per link.
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            foreach (var link in new[] { "Facebook", "Instagram", "Youtube", "IdleWorldAtom", "IdleWorld", "IdleCastle" })
                Game.Do("click " + link);
            Console.SetOut(console);
            Assert.Equal(6, printed.ToString().Split('\n').Count(l => l.StartsWith("Opening https://")));
        }

        [Fact]
        public void RewardedAdGivesTheBonusButtonOfDoubleSelling()
        {
            Game.Returning("HoboScene");
            // Watching the ad disables the Ads button; taking the bonus closes the dialog within
            // 0.2 s and starts 600 s of double selling.
            Game.Do("click Ads");
            Game.Do("click AdWatch");
            Assert.False(Game.Get<Button>("Ads").interactable);

            Game.Do("click TakeBonus");
            Engine.Run(0.2f);

            Assert.Null(Game.Find("BonusDialog"));
            Assert.Equal(600, Game.Player.AdBonusTime, 0);
            Assert.Equal("Sell x2\n10:00", Game.Text("Bonus"));
            // 119.7 less 0.2 is 119.5, shown as 01:59: minutes are padded to two digits and the
            // part second is dropped.
            Game.Player.AdBonusTime = 119.7f;
            Engine.Run(0.2f);
            Assert.Equal("Sell x2\n01:59", Game.Text("Bonus"));
        }

        [Fact]
        public void TheAdWorksAgainAfterARound()
        {
            Game.Returning("HoboScene");
            // A trip to the tap round and back must not leave the ad spent, so the second watch
            // again offers TakeBonus.
            Game.Load("TapScene");
            Game.Load("HoboScene");
            Game.Do("click Ads");
            Game.Do("click AdWatch");

            Assert.NotNull(Game.Find("TakeBonus"));
        }

        [Fact]
        public void FoodCardsListCollectedFoodAndEatingOneHeals()
        {
            Game.Returning("HoboScene", p => p.Life = 50);
            Game.Do("click Food");
            Assert.Equal("Apple", Game.Text("FoodName"));
            Assert.Equal("1.5%", Game.Text("FoodBonus"));

            // Eat with no card picked changes nothing; after picking the Apple, Eat heals 1.5 % of
            // MaxLife and uses the Apple up, and the empty list shows NoFood with Eat disabled.
            Game.Do("click Eat");
            Assert.Equal(50, Game.Player.Life, 1);

            Game.Do("click FoodCard");
            Game.Do("click Eat");

            Assert.Equal(50 + Game.Player.MaxLife * 0.015, Game.Player.Life, 1);
            Assert.Empty(Game.Player.CollectedFood);
            Assert.NotNull(Game.Find("NoFood"));
            Assert.False(Game.Get<Button>("Eat").interactable);
            Assert.Null(Game.Find("FoodCard(Clone)"));
        }

        [Fact]
        public void PassivesUpgradeForMoneyAndGetTheNextItemWhenFull()
        {
            Game.Returning("HoboScene", p => { p.Money = 100; p.Level = 2; p.Passives.ClothLevel = 2; });
            Game.Do("click Passives");
            Assert.Null(Game.Find("ClothGet"));

            // Raising cloth from level 2 to 3 costs 18, leaving 82, and reaching it offers
            // ClothGet, which acquires the second outfit and has the hobo announce it.
            Game.Do("click ClothUpgrade");

            Assert.Equal(100 - 18, Game.Player.Money);
            Assert.Equal("Lvl 3", Game.Text("ClothLevel"));
            Assert.Equal("82", Game.Text("PassivesMoney"));
            Assert.NotNull(Game.Find("ClothGet"));

            Game.Do("click ClothGet");

            Assert.True(Game.Player.Clothes[1].Acquired);
            Assert.True(HoboDialogController.outfitUnlocked);
            Assert.Equal("Yeah! New outfit available!", Game.Text("HoboSays"));

            Game.Do("click PassivesBack");
            // Reopening shows the money as it is then, not as it was when the panel was first
            // built.
            Game.Player.Money = 60;
            Game.Do("click Passives");
            Assert.Equal("60", Game.Text("PassivesMoney"));
        }

        [Fact]
        public void ToolsUpgradeBuyOffTheirCooldownAndLockedOnesShowTheirLevel()
        {
            Game.Returning("HoboScene", p => { p.Money = 500; p.Level = 4; p.ToolGroups[0].Tools[0].regenerationTime = 90; });
            Game.Do("click Tools");
            // At level 4 the board tool stays locked, showing a required level of 8 and no
            // BoardAvailable.
            Assert.Contains("8", Game.Get<TMPro.TextMeshProUGUI>("BoardRequiredLevel").text);
            Assert.Null(Game.Find("BoardAvailable"));
            Assert.Equal("1:30", Game.Text("CoffeeTimeLeft"));
            Assert.Equal("45", Game.Text("CoffeeBuyTimePrice"));

            // Upgrading coffee to level 2 costs 50, and the next upgrade is priced at 100.
            Game.Do("click CoffeeUpgrade");
            Assert.Equal(450, Game.Player.Money);
            Assert.Equal("2", Game.Text("CoffeeToolLevel"));
            Assert.Equal("100", Game.Text("CoffeeUpgradePrice"));

            Engine.Run(1);
            Game.Do("click CoffeeBuyTime");
            Assert.Equal(0, Game.Player.ToolGroups[0].Tools[0].regenerationTime);
            // 1:28 left at level 2: 25 for the minute, 10 for the level.
            Assert.Equal(450 - 35, Game.Player.Money);
            Assert.Equal("415", Game.Text("ToolsMoney"));

            // Closing refreshes the money label; reopening shows the time left now.
            Game.Do("click ToolsBack");
            Assert.Equal("415", Game.Text("Money"));
            Game.Player.ToolGroups[0].Tools[0].regenerationTime = 30;
            Game.Do("click Tools");
            Assert.Equal("0:30", Game.Text("CoffeeTimeLeft"));
        }

        [Fact]
        public void StatsShowThePlayerAndPickAnOutfit()
        {
            Game.Returning("HoboScene", p => { p.Life = 50; p.Level = 2; p.Passives.ClothLevel = 4; p.Clothes[1].Acquired = true; });
            Game.Do("click Stats");

            // Both figures agree with a MaxLife of 105 at level 2: 50/105 is 47.6 %, and 0.5/2000
            // × 105 is 0.02625, shown as 0.026/s.
            Assert.Equal("47.6 %", Game.Text("Life"));
            Assert.Equal("2", Game.Text("Level"));
            Assert.Equal("24 s", Game.Text("TapTime"));
            Assert.Equal("0", Game.Text("DropLevel"));
            Assert.Equal("0.026/s", Game.Text("Regeneration"));
            Assert.Equal("GeneralSprites/Passives/set1", Game.Sprite("OutfitPreview"));

            // Picking outfit 2 makes set2 the selected clothes and switches the preview sprite to
            // match.
            Game.Do("click Outfit 2");

            Assert.Equal("set2", Game.Player.selectedClothes.Name);
            Assert.Equal("GeneralSprites/Passives/set2", Game.Sprite("OutfitPreview"));
        }
    }
}
