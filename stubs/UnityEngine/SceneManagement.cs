// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by builders that the host
// registers; LoadScene builds one at the end of the frame, keeping DontDestroyOnLoad objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pending;

        /// <summary>Raised before a scene's objects are destroyed for the next one.</summary>
        public static event Action sceneUnloading;

        /// <summary>Host entry point: the builder that makes a scene's objects.</summary>
        public static void Register(string name, Action build) => builders[name] = build;

        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
                throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded because it has not been registered.");
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            var name = pending;
            pending = null;
            sceneUnloading?.Invoke();
            foreach (var o in Engine.Objects.Where(o => o.transform.parent == null && !o.kept))
                Engine.Remove(o);
            Build(name);
        }

        /// <summary>Host entry point: builds a scene at once, its objects waking together when it is done.</summary>
        public static void Build(string name)
        {
            Engine.Deferred(builders[name]);
        }

        internal static void Reset()
        {
            pending = null;
            sceneUnloading?.Invoke();
        }
    }
}
