// Stand-in for Unity's runtime services: Time, Screen, Camera, Debug, Application, WaitForSeconds,
// Animator and StateMachineBehaviour, audio, renderers and text meshes, Canvas, Gizmos, and the
// asset types that Resources answers with blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1080 by 1920 in this stub, unlike Unity, where it reports the
        /// real display or window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.enabled);

        /// <summary>
        /// This stub maps screen to world as a plain orthographic camera and ignores the camera's
        /// rotation, unlike Unity, which uses the camera's full projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            var aspect = (float)Screen.width / Screen.height;
            var p = transform.position;
            return new Vector3(p.x + (point.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                p.y + (point.y / Screen.height * 2 - 1) * orthographicSize, p.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var aspect = (float)Screen.width / Screen.height;
            var p = transform.position;
            return new Vector3(((point.x - p.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((point.y - p.y) / orthographicSize + 1) / 2 * Screen.height, point.z - p.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the URL to standard output in this stub, unlike Unity, which opens it in a
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ScriptableObject : Object { }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// A trigger plays a state that ends on the next frame; the behaviours stand in for the
    /// controller asset and are made on first ask.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private readonly List<int> playing = new List<int>();

        public void SetTrigger(string name) => playing.Add(Engine.frameCount);

        public void SetInteger(string name, int value) => integers[name] = value;

        public int GetInteger(string name) => integers.TryGetValue(name, out var value) ? value : 0;

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            var found = behaviours.OfType<T>().FirstOrDefault();
            if (found == null)
                behaviours.Add(found = (T)Activator.CreateInstance(typeof(T)));
            return found;
        }

        internal void EndStates()
        {
            var ending = playing.Count(frame => frame < Engine.frameCount);
            playing.RemoveAll(frame => frame < Engine.frameCount);
            for (var i = 0; i < ending; i++)
                foreach (var behaviour in behaviours.ToList())
                    try
                    {
                        behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool ignoreListenerVolume;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets a flag in this stub, unlike Unity, where a clip plays and isPlaying turns
        /// false when it ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public enum TextAnchor { MiddleCenter }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// The game's art and prefabs are missing: every path answers a blank placeholder of the asked
    /// type, named by the path (the same one each time).
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>
        /// Unlike Unity, which returns null when nothing lies at the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue((path, systemTypeInstance), out var asset))
            {
                asset = systemTypeInstance == typeof(GameObject)
                    ? new GameObject(path, true)
                    : (Object)Activator.CreateInstance(systemTypeInstance);
                asset.name = path;
                loaded[(path, systemTypeInstance)] = asset;
            }
            return asset;
        }
    }
}
