using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using GeneralScripts;
using GeneralScripts.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the host does, on a fresh engine and a fresh save, and plays commands.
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

        public static void Do(string command)
        {
            Program.Run(command.Split(' '));
            Engine.Frame();
        }

        public static PlayerState Player => GameControlScript.Instance.Player;

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static T Get<T>(string name) where T : Component => Engine.Objects.First(o => o.name == name).GetComponent<T>();

        public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    }
}
