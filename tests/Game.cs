using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using GeneralScripts;
using GeneralScripts.Model;
using TapSceneScripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the host does, on a fresh engine and save, and plays the host's commands.
    /// </summary>
    public static class Game
    {
        public static void Start(string scene, string savedPrefs = null)
        {
            Engine.Reset();
            typeof(GameControlScript).GetField("gameStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            GameControlScript.Instance = null;
            HoboDialogController.outfitUnlocked = HoboDialogController.passiveUnlocked = HoboDialogController.toolUnlocked = false;
            if (savedPrefs == null)
                File.Delete("playerprefs.json");
            else
                File.WriteAllText("playerprefs.json", savedPrefs);
            UnityEngine.Random.InitState(1);
            Scenes.Register();
            SceneManager.Build(scene);
            Engine.Frame();
        }

        /// <summary>A returning player (tutorial done) on the given scene, after the change.</summary>
        public static void Returning(string scene, System.Action<PlayerState> change = null)
        {
            Start("LoadingScene");
            Player.FirstGame = false;
            change?.Invoke(Player);
            Load(scene);
        }

        public static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Engine.Frame();
            Engine.Frame();
        }

        public static void Do(string command)
        {
            Program.Run(command.Split(' '));
            Engine.Frame();
        }

        public static PlayerState Player => GameControlScript.Instance.Player;

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static T Get<T>(string name) => Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).First().GetComponent<T>();

        public static string Text(string name) => Get<Text>(name).text;

        public static string Sprite(string name) => Get<Image>(name).sprite?.name;

        /// <summary>Drops a pooled item of that kind at the middle of the screen (540, 960) and lets it start.</summary>
        public static GameObject Drop(string kind)
        {
            var item = Find("TapController").GetComponent<TapItemsGenerator>().TapRangesPool
                .SelectMany(r => r.TappablesPool).First(i => i.name == kind + "(Clone)" && !i.activeSelf);
            item.SetActive(true);
            item.transform.position = Vector3.zero;
            item.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Engine.Frame();
            item.transform.position = Vector3.zero;
            return item;
        }

        /// <summary>Drops an item of that kind at the middle of the screen and taps it there.</summary>
        public static GameObject Tap(string kind)
        {
            var item = Drop(kind);
            Do("tap 540 960");
            return item;
        }
    }
}
