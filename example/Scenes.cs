/*
 * Builds each scene's object tree in code instead of loading it. Register binds four scene names
 * to builder methods. Each builder starts with Common for the control object and main camera, then
 * makes objects through Obj, Label, Picture and Button and assigns them to the fields of the
 * game's components. Templates go under an inactive Prefabs holder, so they stay out of the active
 * hierarchy and out of the command lookups. The object names chosen here are the names the command
 * line uses, and the order of some steps matters: Sound must create the music-tagged object before
 * SettingsPanel searches for it.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.TapSceneScripts.Logic;
using GeneralScripts;
using GeneralScripts.Logic;
using GeneralScripts.UI;
using HoboSceneScripts;
using HoboSceneScripts.AdsPanel;
using HoboSceneScripts.HoboPanel;
using InitialSceneScripts;
using ItemsScene;
using PassivesSceneScripts;
using Scripts;
using StatsScene;
using TapSceneScripts;
using TapSceneScripts.Logic;
using TapSceneScripts.Tools;
using TapSceneScripts.UI;
using TapSceneScripts.UIModel;
using TMPro;
using ToolScene;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The game's scenes, built as objects with what Unity's inspector would wire; scenes are not
    /// written as files. Prefabs lie under an inactive holder.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// These four names are the ones Main accepts as a starting scene; any other name is
        /// unknown to SceneManager.
        /// </summary>
        public static void Register()
        {
            SceneManager.Register("LoadingScene", Loading);
            SceneManager.Register("InitialScene", Initial);
            SceneManager.Register("HoboScene", Hobo);
            SceneManager.Register("TapScene", Tap);
        }

        private static void Loading()
        {
            Common();
            var loading = Obj("Loading").AddComponent<LoadingScene>();
            // Seed1 to Seed4 are all inactive pictures of one sprite, placed under the
            // LoadingScene object and listed in that order.
            loading.seeds = Enumerable.Range(1, 4).Select(i => Inactive(Picture($"Seed{i}", loading.transform, "LoadingScene/seed").gameObject)).ToList();
        }

        private static void Initial()
        {
            Common();
            // The controller's own object is the panel, so every InitialScene widget is a child of
            // NewHobo.
            var controller = Obj("NewHobo").AddComponent<InitialSceneController>();
            var panel = controller.transform;
            controller.hoboImage = Picture("Hobo", panel, "InitialScene/hairModel1");
            controller.arrowLeft = Button("Left", panel);
            controller.arrowRight = Button("Right", panel);
            controller.beginButton = Button("Begin", panel, "InitialScene/nextButtonUnactive");
            // No controller field holds the Name field; text reaches the controller only through
            // the TextChanged listener.
            Obj("Name", panel).AddComponent<InputField>().onValueChanged.AddListener(controller.TextChanged);

            var locations = Obj("LocationPicker", panel).AddComponent<DropdownScript>();
            locations.dropdown = Obj("Location", locations.transform).AddComponent<Dropdown>();
            locations.dropdown.onValueChanged.AddListener(locations.DropdownListIndexChanged);
            // The location text starts as "USA" before any choice is made on the dropdown.
            locations.selectedText = Label("SelectedLocation", locations.transform, "USA");
        }

        private static void Hobo()
        {
            // Sound runs before SettingsPanel, whose tag search for "music" needs that object to
            // already exist.
            Common();
            Sound();
            var prefabs = Inactive(Obj("Prefabs"));
            var screen = Obj("HomeScreen").transform;

            var yard = Obj("Yard", screen).AddComponent<HoboSceneManager>();
            var player = new PlayerLogic().CreateNewPlayer();
            // A fresh player's lists set the yard's size: each list gets one button per entry
            // except the last, so five shelters give four buttons named after the first four.
            yard.Shelters = player.Shelters.Take(player.Shelters.Count - 1).Select(s => SceneElement(s.Name, yard.transform)).ToList();
            yard.Containers = player.Containers.Take(player.Containers.Count - 1).Select(c => SceneElement(c.Name, yard.transform)).ToList();

            var play = Button("Play", screen);
            // The same Play button also goes to Tutorial as its playButton.
            Obj("Navigation", screen).AddComponent<NavigationPanelController>().tapSceenButton = play;

            var hoboDialog = Obj("HoboDialog", screen);
            hoboDialog.AddComponent<Animator>();
            // The dialog receives the label's GameObject, not the Text component.
            hoboDialog.AddComponent<HoboDialog>().textObject = Label("HoboSays", hoboDialog.transform).gameObject;

            // The speech bubble is a template under the inactive Prefabs holder and becomes the
            // dialog creator's dialogPrefab.
            var bubble = Obj("SpeechBubble", prefabs.transform);
            bubble.AddComponent<HoboTexts>();
            bubble.AddComponent<HoboTextsManager>().dialogText = Label("Speech", bubble.transform);
            var dialogs = Obj("HoboCanvas", screen).AddComponent<DialogCreatorScript>();
            dialogs.hoboCanvas = dialogs.gameObject;
            dialogs.dialogPrefab = bubble;
            dialogs.hoboButton = Button("Hobo", screen);

            var topPanel = Obj("TopPanel", screen).AddComponent<TopPanelController>();
            topPanel.hoboMoneyText = Label("Money", screen);
            HealthBar(screen);

            // Each tab's open button, back button and panel are kept by name, so the panel
            // builders and Tutorial can reach them.
            var tabs = new Dictionary<string, (Button open, Button back, Transform panel)>();
            foreach (var name in new[] { "Food", "Passives", "Tools", "Stats", "Settings" })
            {
                // Each panel starts hidden. Open shows it; back hides it and then refreshes the
                // top panel's money text, in that listener order. For "Food" the buttons are Food
                // and FoodBack.
                var panel = Inactive(Obj(name + "Panel", screen));
                var open = Button(name, screen);
                var back = Button(name + "Back", panel.transform);
                open.onClick.AddListener(() => panel.SetActive(true));
                back.onClick.AddListener(() => panel.SetActive(false));
                back.onClick.AddListener(topPanel.RefreshMoneyText);
                tabs[name] = (open, back, panel.transform);
            }
            FoodPanel(tabs["Food"].panel, prefabs.transform);
            PassivesPanel(tabs["Passives"].panel);
            ToolsPanel(tabs["Tools"].panel);
            // These listeners are added only after ToolsPanel and PassivesPanel run, because
            // GetComponent finds those controllers only once the panel builders have added them.
            // On the open button they run after the panel is shown.
            tabs["Tools"].open.onClick.AddListener(tabs["Tools"].panel.GetComponent<ToolControlScript>().ToolScreenRefresh);
            tabs["Passives"].open.onClick.AddListener(tabs["Passives"].panel.GetComponent<PassivesController>().RefreshMoneyText);
            StatsPanel(tabs["Stats"].panel, prefabs.transform);
            SettingsPanel(tabs["Settings"].panel);

            var ads = Obj("AdsPanel", screen).AddComponent<AdsPanelController>();
            // The cancel and watch buttons sit inside the inactive AdDialog, so Click cannot reach
            // them until DisplayAdDialog has shown the dialog.
            ads.dialog = Inactive(Obj("AdDialog", ads.transform));
            ads.adsButton = Button("Ads", ads.transform);
            ads.adsButton.onClick.AddListener(ads.DisplayAdDialog);
            ads.cancelButton = Button("AdCancel", ads.dialog.transform);
            ads.acceptButton = Button("AdWatch", ads.dialog.transform);
            ads.currentBonusText = Label("Bonus", ads.transform);
            var bonus = Inactive(Obj("BonusDialog", screen));
            bonus.AddComponent<BonusController>().takeButton = Button("TakeBonus", bonus.transform);
            // The ad service receives the hidden bonus dialog's GameObject as bonusController, not
            // its BonusController component.
            Obj("AdService", screen).AddComponent<GoogleAdsScript>().bonusController = bonus;

            // Index 0 needs the new player to have at least two shelters; with fewer, the list is
            // empty and this throws.
            Tutorial(screen, tabs, play, yard.Shelters[0].GetComponent<Button>());
        }

        /// <summary>
        /// A scene element is a Button with an Animator and a SceneElement, plus a hidden child
        /// named name + "Effect" as its effect.
        /// </summary>
        private static GameObject SceneElement(string name, Transform parent)
        {
            var element = Button(name, parent).gameObject;
            element.AddComponent<Animator>();
            var sceneElement = element.AddComponent<SceneElement>();
            sceneElement.specialEffect = Inactive(Obj(name + "Effect", element.transform));
            return element;
        }

        private static void FoodPanel(Transform panel, Transform prefabs)
        {
            // Click finds food cards by this name, with or without the "(Clone)" suffix, so the
            // template's name matters.
            var card = Obj("FoodCard", prefabs);
            var foodCard = card.AddComponent<FoodCard>();
            foodCard.countText = Label("FoodCount", card.transform);
            foodCard.nameText = Label("FoodName", card.transform);
            foodCard.bonusText = Label("FoodBonus", card.transform);
            foodCard.foodImage = Picture("FoodImage", card.transform, null);

            var items = panel.gameObject.AddComponent<ItemsManagment>();
            items.useButton = Button("Eat", panel);
            items.noFoodText = Label("NoFood", panel, "No food yet").gameObject;
            items.slotPrefab = card;
            var scroll = Obj("FoodList", panel);
            items.scrollViewPort = scroll;
            // FoodList serves both as the view port and as the ScrollView whose selection event
            // calls CardChanges. ScrollViewOf finds this view when it climbs up from a card placed
            // beneath it.
            scroll.AddComponent<ScrollView>().onSelectionChange.AddListener(items.CardChanges);
        }

        private static void PassivesPanel(Transform panel)
        {
            // The Passives and Stats panels both carry the tag "sceneController".
            panel.tag = "sceneController";
            panel.gameObject.AddComponent<PassivesController>().moneyText = Label("PassivesMoney", panel);
            // Every child name takes the passive as a prefix, e.g. ClothUpgrade, ClothGet,
            // ClothProgress; the same string goes into track.passive.
            foreach (var passive in new[] { "Cloth", "Shelter", "Container" })
            {
                var track = Obj(passive, panel).AddComponent<PassivePanelController>();
                var t = track.transform;
                track.passive = passive;
                track.levelText = Label(passive + "Level", t);
                // The bonus field is a TextMeshProUGUI, not a Text, so Show reads it through its
                // TMP_Text branch.
                track.bonusText = Obj(passive + "Bonus", t).AddComponent<TextMeshProUGUI>();
                track.bonusIncreaseText = Label(passive + "BonusIncrease", t);
                track.costText = Label(passive + "Cost", t);
                track.betterLevelRequired = Label(passive + "LevelRequired", t);
                // LastItem starts hidden and holds the fixed text "Last item".
                track.lastItemInformation = Inactive(Label(passive + "LastItem", t, "Last item").gameObject);
                track.frame = Obj(passive + "Frame", t);
                track.barFrame = Obj(passive + "BarFrame", t);
                track.upgradeButton = Button(passive + "Upgrade", t);
                track.getButton = Button(passive + "Get", t);
                track.progressSlider = Obj(passive + "Progress", t).AddComponent<Slider>();
                track.currentImage = Picture(passive + "Current", t, null);
                track.nextImage = Picture(passive + "Next", t, null);
            }
        }

        private static void ToolsPanel(Transform panel)
        {
            // This tag is used only by the Tools panel.
            panel.tag = "toolSceneController";
            var tools = panel.gameObject.AddComponent<ToolControlScript>();
            tools.moneyText = Label("ToolsMoney", panel);
            // WoodPanels is left as an empty list; only Tools is filled here.
            tools.WoodPanels = new List<GameObject>();
            tools.Tools = new List<GameObject>();
            var available = new List<GameObject>();
            foreach (var name in new[] { "Coffee", "Board", "Spray" })
            {
                // Each hub has two children, NameAvailable and NameLocked, and both start active.
                var hub = Obj(name, panel).AddComponent<ToolHubModel>();
                hub.AvailableState = Obj(name + "Available", hub.transform);
                var state = hub.AvailableState.AddComponent<ToolAvailableState>();
                var t = state.transform;
                state.toolLevelText = Label(name + "ToolLevel", t);
                state.timeLeftText = Label(name + "TimeLeft", t);
                state.buyTimePriceText = Label(name + "BuyTimePrice", t);
                state.upgradePriceText = Label(name + "UpgradePrice", t);
                state.description = Obj(name + "Description", t).AddComponent<TextMeshProUGUI>();
                state.buyTimeImage = Obj(name + "BuyTimeImage", t);
                state.buyTimeMoneyImage = Obj(name + "BuyTimeMoney", t);
                state.clockImage = Obj(name + "Clock", t);
                state.toolIcon = Obj(name + "Icon", t);
                // The icon draws through a SpriteRenderer, not an Image, so it has no sprite until
                // one is assigned.
                state.toolIcon.AddComponent<SpriteRenderer>();
                state.buyTimeSelected = Button(name + "BuyTime", t);
                state.buyLevelSelected = Button(name + "Upgrade", t);

                hub.UnavailableState = Obj(name + "Locked", hub.transform);
                var locked = hub.UnavailableState.AddComponent<ToolUnavailableState>();
                locked.UnavailableLevel = Obj(name + "RequiredLevel", locked.transform).AddComponent<TextMeshProUGUI>();
                locked.unavailableTool = Obj(name + "LockedTool", locked.transform);
                locked.unavailableTool.AddComponent<SpriteRenderer>();
                locked.toolIcon = Picture(name + "LockedIcon", locked.transform, null).gameObject;

                tools.Tools.Add(hub.gameObject);
                available.Add(hub.AvailableState);
            }
            // The list order is Coffee, Board, Spray, so tool A is Coffee, B is Board and C is
            // Spray.
            tools.toolAAvailableState = available[0];
            tools.toolBAvailableState = available[1];
            tools.toolCAvailableState = available[2];
        }

        private static void StatsPanel(Transform panel, Transform prefabs)
        {
            // The Outfit slot template is a Button under Prefabs that carries a frame, an image
            // and a "new" mark.
            var slot = Button("Outfit", prefabs).gameObject;
            var slotSetup = slot.AddComponent<SlotSetup>();
            slotSetup.frame = Obj("OutfitFrame", slot.transform);
            slotSetup.clothImage = Picture("OutfitImage", slot.transform, null).gameObject;
            slotSetup.mark = Obj("OutfitNew", slot.transform);

            panel.tag = "sceneController";
            var stats = panel.gameObject.AddComponent<StatsSceneController>();
            stats.lifeValue = Label("Life", panel);
            stats.levelValue = Label("Level", panel);
            stats.timeValue = Label("TapTime", panel);
            stats.dropValue = Label("DropLevel", panel);
            stats.regValue = Label("Regeneration", panel);
            stats.content = Obj("Outfits", panel);
            stats.clothSlot = slot;
            stats.preview = Picture("OutfitPreview", panel, null);
        }

        private static void SettingsPanel(Transform panel)
        {
            var settings = panel.gameObject.AddComponent<Settings>();
            settings.facebook = Button("Facebook", panel);
            settings.instagram = Button("Instagram", panel);
            settings.youtube = Button("Youtube", panel);
            settings.idleWorldAtom = Button("IdleWorldAtom", panel);
            settings.idleWorld = Button("IdleWorld", panel);
            settings.idleCastle = Button("IdleCastle", panel);
            settings.music = Obj("MusicVolume", panel).AddComponent<Slider>();
            settings.music.onValueChanged.AddListener(settings.OnMusicValueChange);
            settings.sounds = Obj("SoundVolume", panel).AddComponent<Slider>();
            settings.sounds.onValueChanged.AddListener(settings.OnSoundValueChange);
            // FindGameObjectWithTag returns null when no object has the tag, and GetComponent
            // would then throw; it relies on Sound having run earlier in Hobo.
            settings.bgMusic = GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>();
        }

        private static void Tutorial(Transform screen, Dictionary<string, (Button open, Button back, Transform panel)> tabs, Button play, Button sceneElement)
        {
            var holder = Obj("Tutorial", screen);
            // The holder carries both FirstGameOnly and Tutorial, and Tutorial's tutorialObject
            // refers back to this same object.
            holder.AddComponent<FirstGameOnly>();
            var tutorial = holder.AddComponent<Tutorial>();
            tutorial.tutorialObject = tutorial.gameObject;
            tutorial.hoboText = Label("TutorialText", tutorial.transform);
            tutorial.passivesButton = tabs["Passives"].open;
            tutorial.backPassives = tabs["Passives"].back;
            tutorial.toolsButton = tabs["Tools"].open;
            tutorial.backtools = tabs["Tools"].back;
            tutorial.foodButton = tabs["Food"].open;
            tutorial.backFoods = tabs["Food"].back;
            tutorial.statsButton = tabs["Stats"].open;
            tutorial.backStats = tabs["Stats"].back;
            tutorial.playButton = play;
            tutorial.sceneElementButton = sceneElement;
            // Arrow1 to Arrow6 start active and share one sprite; the tuple hands them out in
            // numeric order. PassiveArrow alone starts hidden.
            var arrows = Enumerable.Range(1, 6).Select(i => Picture($"Arrow{i}", tutorial.transform, "MainScene/arrow").gameObject).ToList();
            (tutorial.arrow1, tutorial.arrow2, tutorial.arrow3, tutorial.arrow4, tutorial.arrow5, tutorial.arrow6) = (arrows[0], arrows[1], arrows[2], arrows[3], arrows[4], arrows[5]);
            tutorial.passiveArrow = Inactive(Picture("PassiveArrow", tutorial.transform, "MainScene/arrow").gameObject);
        }

        private static void Tap()
        {
            Common();
            Sound();
            var prefabs = Inactive(Obj("Prefabs")).transform;
            var screen = Obj("TapScreen").transform;

            // All six tap-logic components share this tagged object, and ResultPanels later gets
            // TapItemsGenerator and CountAchivements back from it with GetComponent.
            var controller = Obj("TapController");
            controller.tag = "tapController";
            var generator = controller.AddComponent<TapItemsGenerator>();
            var clock = controller.AddComponent<ClockController>();
            var achievements = controller.AddComponent<CountAchivements>();
            var score = controller.AddComponent<ScoreLogic>();
            var tapLogic = controller.AddComponent<TapItemLogic>();
            var effects = controller.AddComponent<TapEffectsLogic>();

            // Each entry gives a name, a tag, a score, a drop chance and optional required levels.
            // Loaf through Sausage each need a higher container level from 1 to 4, and Coin needs
            // level 2.
            generator.TapItems = new List<GameObject>
            {
                Item<TapBottle>("Bottle", "bottle", prefabs, score: 5, chance: 10),
                Item<TapCan>("Can", "can", prefabs, score: 2, chance: 12),
                Item<TapCoin>("Coin", "coin", prefabs, score: 1, chance: 2, level: 2),
                Item<TapFood>("Apple", "food", prefabs, score: 1, chance: 3),
                Item<TapFood>("Loaf", "food", prefabs, score: 1, chance: 3, container: 1),
                Item<TapFood>("Fishes", "food", prefabs, score: 1, chance: 3, container: 2),
                Item<TapFood>("Mushroom", "food", prefabs, score: 1, chance: 3, container: 3),
                Item<TapFood>("Sausage", "food", prefabs, score: 1, chance: 3, container: 4),
                Item<TapTrash>("Trash", "trash", prefabs, score: -3, chance: 10),
                Item<TapBomb>("Bomb", "bomb", prefabs, score: -10, chance: 2, level: 3),
                Item<TapBrick>("Brick", "brick", prefabs, score: -5, chance: 2, level: 5),
                Item<TapIce>("Ice", "ice", prefabs, score: 0, chance: 1, level: 2),
                Item<TapSuperBottle>("SuperBottle", "superBottle", prefabs, score: 25, chance: 1, level: 4),
            };
            // Single throws if no item, or more than one, has that name, so renaming an entry
            // above breaks these lines.
            generator.TapItems.Single(i => i.name == "Trash").GetComponent<TapTrash>().damage = 5;
            generator.TapItems.Single(i => i.name == "Bomb").AddComponent<Animator>();
            generator.coffeeEffect = Inactive(Picture("CoffeeEffect", screen, "TapScene/coffeeEffect").gameObject);

            clock.clockCircle = Picture("Clock", screen, "TapScene/clock").gameObject;
            clock.clockArrow = Obj("ClockHand", screen);
            // clockTransform is the clock circle object itself, not a separate object.
            clock.clockTransform = clock.clockCircle;
            clock.clockCircle.AddComponent<Animator>();
            clock.clockFrameAdd = Inactive(Obj("ClockAlarmFrame", screen));
            clock.tickingSound = Obj("Ticking", screen).AddComponent<AudioSource>();
            clock.alarmSound = Obj("Alarm", screen).AddComponent<AudioSource>();

            achievements.resultBlink = Obj("ResultBlink", screen).AddComponent<AudioSource>();
            score.scoreText = Label("Score", screen);

            var combo = Obj("ComboBar", screen).AddComponent<ComboBarScript>();
            // ComboSlice1 to ComboSlice10 are listed in order, and the combo text starts at "1".
            combo.comboSlices = Enumerable.Range(1, 10).Select(i => Obj($"ComboSlice{i}", combo.transform)).ToList();
            combo.comboText = Label("Combo", combo.transform, "1");
            combo.comboIconFrame = Obj("ComboFrame", combo.transform);
            tapLogic.comboBar = combo.gameObject;
            tapLogic.tapIndicator = Obj("TapIndicator", screen);
            // The red indicator is a hidden child of the normal tap indicator.
            tapLogic.tapIndicatorRed = Inactive(Obj("TapIndicatorRed", tapLogic.tapIndicator.transform));
            tapLogic.iceEffect = Inactive(Picture("IceEffect", screen, "TapScene/iceEffect").gameObject);
            // TapValue1 to TapValue5 each get an Animator and a child label TapText i; the list
            // holds the parents, not the labels.
            effects.tapValues = Enumerable.Range(1, 5).Select(i =>
            {
                var text = Obj($"TapValue{i}", screen);
                text.AddComponent<Animator>();
                Label($"TapText{i}", text.transform);
                return text;
            }).ToList();

            HealthBar(screen);

            var walls = Obj("Walls").AddComponent<ObstaclesGenerationLogic>();
            // The walls are templates under Prefabs, tagged "obstacle", with a 100 by 1000 rect
            // and a 1 by 20 collider.
            walls.leftWall = Wall("LeftWall", prefabs);
            walls.rightWall = Wall("RightWall", prefabs);

            ToolPanel(screen, prefabs);

            var returnPanel = Inactive(Obj("ReturnPanel", screen)).AddComponent<ReturnPanelScript>();
            returnPanel.cancelButton = Button("Resume", returnPanel.transform);
            returnPanel.confirmButton = Button("Leave", returnPanel.transform);
            // The pause button gets the hidden return panel; its Resume and Leave buttons stay
            // unreachable until that panel is shown.
            Button("Pause", screen).gameObject.AddComponent<PauseButtonScript>().pausePanel = returnPanel.gameObject;

            ResultPanels(screen, controller, clock);
        }

        /// <summary>
        /// Every item gets a Rigidbody2D, a 0.6 by 0.6 box collider and maxContainerLevel 100. The
        /// level and container requirements default to 0.
        /// </summary>
        private static GameObject Item<T>(string name, string tag, Transform prefabs, int score, int chance, int level = 0, int container = 0) where T : TapItem
        {
            var item = Obj(name, prefabs);
            item.tag = tag;
            item.AddComponent<Rigidbody2D>();
            item.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
            var tapItem = item.AddComponent<T>();
            tapItem.tapScore = score;
            tapItem.dropChance = chance;
            tapItem.requiredLevel = level;
            tapItem.requiredContainerLevel = container;
            tapItem.maxContainerLevel = 100;
            return item;
        }

        private static GameObject Wall(string name, Transform prefabs)
        {
            var wall = Obj(name, prefabs);
            wall.tag = "obstacle";
            wall.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 1000);
            wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 20);
            return wall;
        }

        private static void ToolPanel(Transform screen, Transform prefabs)
        {
            var panel = Obj("ToolPanel", screen);
            var toolsLogic = panel.AddComponent<ToolsLogic>();
            // Tool templates: the board is an obstacle with a 3 by 0.3 collider, the spray's body
            // has zero gravity, and its Flame child is tagged "fire".
            toolsLogic.coffee = Obj("CoffeeTool", prefabs);
            toolsLogic.coffee.AddComponent<CoffeeToolScript>();
            toolsLogic.board = Obj("BoardTool", prefabs);
            toolsLogic.board.tag = "obstacle";
            toolsLogic.board.AddComponent<BoxCollider2D>().size = new Vector2(3, 0.3f);
            toolsLogic.board.AddComponent<BoardToolScript>();
            toolsLogic.spray = Obj("SprayTool", prefabs);
            toolsLogic.spray.AddComponent<Rigidbody2D>().gravityScale = 0;
            toolsLogic.spray.AddComponent<BoxCollider2D>();
            toolsLogic.spray.AddComponent<SprayToolScript>();
            Obj("Flame", toolsLogic.spray.transform).tag = "fire";

            // One UseTool button, kept under Prefabs, is shared by all three slots.
            var useTool = Button("UseTool", prefabs);
            var tools = panel.AddComponent<ToolPanelInTapScene>();
            var slots = Enumerable.Range(1, 3).Select(i =>
            {
                var slot = Obj($"ToolSlot{i}", panel.transform).AddComponent<ToolMechanicsScript>();
                var t = slot.transform;
                slot.useToolButton = useTool;
                // Each slot starts with only its inactive background and its locked marker
                // showing; the active background, icon, shade and frame are hidden.
                slot.activeBackground = Inactive(Obj($"ToolSlot{i}Active", t));
                slot.inactiveBackground = Obj($"ToolSlot{i}Inactive", t);
                slot.activeIcon = Inactive(Picture($"ToolSlot{i}Icon", t, null).gameObject);
                slot.inactiveIcon = Obj($"ToolSlot{i}Locked", t);
                slot.shadeImage = Inactive(Picture($"ToolSlot{i}Shade", t, "TapScene/shade").gameObject);
                slot.activeFrame = Inactive(Obj($"ToolSlot{i}Frame", t));
                return slot.gameObject;
            }).ToList();
            (tools.slot1, tools.slot2, tools.slot3) = (slots[0], slots[1], slots[2]);
        }

        private static void ResultPanels(Transform screen, GameObject controller, ClockController clock)
        {
            // The result panel starts hidden. The generator, the level-up panel and the lost panel
            // all refer to this one object or to its canvas.
            var result = Inactive(Obj("Result", screen));
            controller.GetComponent<TapItemsGenerator>().resultPanel = result;
            result.AddComponent<Animator>();
            var resultScript = result.AddComponent<TapResultScript>();
            var canvas = Obj("ResultCanvas", result.transform).AddComponent<Canvas>();
            var t = canvas.transform;
            resultScript.alarmSound = clock.alarmSound;
            resultScript.tickingsound = clock.tickingSound;
            resultScript.tapController = controller;
            // Both controller fields refer to the same object, the TapController built in Tap.
            resultScript.tapSceneControler = controller;
            resultScript.resultCanvas = canvas;
            resultScript.levelText = Label("ResultLevel", t);
            resultScript.resultText = Label("ResultScore", t);
            resultScript.bottlesCountText = Label("Bottles", t);
            resultScript.cansCountText = Label("Cans", t);
            resultScript.bottlePaimentText = Label("BottlePrice", t);
            resultScript.canPaymentText = Label("CanPrice", t);
            resultScript.moneyText = Label("ResultMoney", t);
            resultScript.CollectedItemsImages = Enumerable.Range(1, 3).Select(i => Picture($"Collected{i}", t, null).gameObject).ToList();
            resultScript.CollectedItemsLabels = Enumerable.Range(1, 3).Select(i => Label($"CollectedCount{i}", t).gameObject).ToList();
            resultScript.sellButton = Button("Sell", t);
            resultScript.sellAndPlayButton = Button("SellAndPlay", t);

            var achievements = controller.GetComponent<CountAchivements>();
            // LevelBar1 to LevelBar10 sit on the result canvas, so they stay hidden until the
            // result panel is shown.
            achievements.achivementsBar = Enumerable.Range(1, 10).Select(i => Picture($"LevelBar{i}", t, "TapScene/levelBar").gameObject).ToList();
            achievements.starsSlot = Obj("Stars", t);
            achievements.starsSlot.AddComponent<Animator>();

            // The level-up and lost panels are siblings of the result panel under the screen, not
            // its children, and each starts hidden.
            var level = Inactive(Obj("LevelUp", screen)).AddComponent<TapLevelScript>();
            resultScript.levelPanel = level.gameObject;
            level.alarmSound = clock.alarmSound;
            level.tickingsound = clock.tickingSound;
            level.laugh = Obj("Laugh", level.transform).AddComponent<AudioSource>();
            level.tapSceneControler = controller;
            level.tapController = controller;
            level.levelText = Label("NewLevel", level.transform);
            level.exitButton = Button("LevelUpOk", level.transform);
            level.resultCanvas = canvas;
            level.newItem = Inactive(Obj("NewItem", level.transform));
            level.newItemIcon = Picture("NewItemIcon", level.newItem.transform, null);
            // Both closing messages start hidden, each with fixed text.
            level.motivationText = Inactive(Label("Motivation", level.transform, "Keep going, new items are waiting!").gameObject);
            level.endGameText = Inactive(Label("EndGame", level.transform, "You have it all!").gameObject);

            var lost = Inactive(Obj("Lost", screen)).AddComponent<TapLostScript>();
            resultScript.lostPanel = lost.gameObject;
            lost.alarmSound = clock.alarmSound;
            lost.tickingsound = clock.tickingSound;
            lost.backButton = Button("LostOk", lost.transform);
            lost.resultCanvas = canvas;
            lost.resultPanel = result;
            lost.lostSound = Obj("LostSound", lost.transform).AddComponent<AudioSource>();
            lost.tapSceneControler = controller;
        }

        /// <summary>
        /// Every scene starts from this: a GameControl object with the save and quit component, and
        /// a camera tagged MainCamera at z = -10. Camera.main finds that camera by its tag, and
        /// Show's screen positions depend on it.
        /// </summary>
        private static void Common()
        {
            var control = Obj("GameControl");
            control.AddComponent<GameControlScript>();
            control.AddComponent<LoadSaveQuit>();
            var camera = Obj("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>();
            camera.AddComponent<ShakeCamera>();
        }

        /// <summary>
        /// The music object is tagged "music", and its own AudioSource becomes the
        /// LoadSoundSettings bgMusic.
        /// </summary>
        private static void Sound()
        {
            var music = Obj("Music");
            music.tag = "music";
            music.AddComponent<LoadSoundSettings>().bgMusic = music.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Both Hobo and Tap build this bar, tagged "healthBar", with Life1 to Life5, two hidden
        /// effect children and a timer label.
        /// </summary>
        private static void HealthBar(Transform screen)
        {
            var bar = Obj("HealthBar", screen);
            bar.tag = "healthBar";
            var health = bar.AddComponent<HealthScript>();
            health.healthObjectList = Enumerable.Range(1, 5).Select(i => Picture($"Life{i}", bar.transform, "GeneralSprites/life").gameObject).ToList();
            health.lackOfLifeEffect = Inactive(Obj("LackOfLife", bar.transform));
            health.healthBarFrame = Inactive(Obj("HealthFrame", bar.transform));
            health.healthTimer = Label("HealthTimer", bar.transform);
        }

        private static GameObject Obj(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            // A null parent leaves the object at the root. With worldPositionStays false, the
            // local transform values are kept rather than adjusted to keep the world position.
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// This returns the same object so calls can be chained. Children of a hidden object are
        /// not activeInHierarchy, so Find and Show skip them too.
        /// </summary>
        private static GameObject Inactive(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        private static Text Label(string name, Transform parent, string text = "")
        {
            // The default text is empty, and Show still lists an empty label, as "name: ".
            var label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        private static Image Picture(string name, Transform parent, string sprite)
        {
            var image = Obj(name, parent).AddComponent<Image>();
            // A null path leaves the sprite null without calling Resources.Load.
            image.sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
            return image;
        }

        private static Button Button(string name, Transform parent, string sprite = null)
        {
            // The Button is added on the Picture's object, so each button also carries an Image,
            // with an optional sprite.
            var button = Picture(name, parent, sprite).gameObject.AddComponent<Button>();
            return button;
        }
    }
}
