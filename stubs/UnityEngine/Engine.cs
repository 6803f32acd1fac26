// Stand-in for Unity's player loop, which the host (example/) drives: messages found by name
// (Awake, OnEnable, Start, Update, OnDestroy, OnCollisionEnter2D, OnApplicationQuit), coroutines,
// frames of 1/30 s, deferred Destroy, scene loads and Instantiate's copying. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this much game time times timeScale, so Time.deltaTime never
        /// follows real time as it does in Unity.
        /// </summary>
        private const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int deferring;

        internal static int frameCount;

        /// <summary>Every live object of the scene, in the order it was made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();

        /// <summary>Runs one frame: Start, physics, Update, coroutines, animations, then destroys and scene loads.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in behaviours.ToList())
                if (!b.started && b.awakened && b.enabled && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Physics steps once per frame by the frame's time, unlike Unity, which steps it at a
            // fixed timestep that can run several times or not at all in a frame.
            Physics2D.Step(Time.deltaTime);
            foreach (var b in behaviours.ToList())
                if (b.started && b.enabled && Live(b))
                    Send(b, "Update");
            foreach (var b in behaviours.ToList())
                foreach (var routine in b.routines.ToList())
                    if (!routine.done && Live(b) && routine.Ready())
                        Step(routine);
            foreach (var animator in All<Animator>())
                animator.EndStates();
            EndOfFrame();
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            for (var frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
                Frame();
        }

        /// <summary>Quits as Unity does: OnApplicationQuit to every behaviour, then PlayerPrefs are written.</summary>
        public static void Quit()
        {
            foreach (var b in behaviours.ToList())
                if (b.awakened && !b.destroyed)
                    Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Clears every object, kept ones too, the clock, the scene registry's pending load and PlayerPrefs' memory.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList())
                Remove(o);
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            SceneManager.Reset();
            Physics2D.Reset();
            PlayerPrefs.Reset();
            Time.time = 0;
            Time.timeScale = 1;
        }

        internal static IEnumerable<T> All<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        private static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        internal static void Send(Component target, string message, params object[] args)
        {
            var method = Find(target.GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == args.Length ? args : new object[0]);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        private static MethodInfo Find(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out var found))
                return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message);
            return messages[(type, message)] = found;
        }

        // Runs the action with Awake held back, then wakes what it made, as a scene load does.
        internal static void Deferred(Action action)
        {
            deferring++;
            try
            {
                action();
            }
            finally
            {
                deferring--;
            }
            if (deferring == 0)
                foreach (var o in objects.ToList())
                    if (o.activeInHierarchy && !o.awakened)
                        Wake(o);
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour b)
                behaviours.Add(b);
            if (deferring == 0 && component.gameObject.activeInHierarchy)
                Enable(component);
        }

        internal static void Activate(GameObject root)
        {
            if (deferring > 0)
                return;
            Wake(root);
        }

        private static void Wake(GameObject go)
        {
            go.awakened = true;
            foreach (var c in go.components.ToList())
                Enable(c);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Wake(child.gameObject);
        }

        internal static void Enable(Component component)
        {
            if (!(component is MonoBehaviour b) || b.destroyed)
                return;
            if (!b.awakened)
            {
                b.awakened = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
                Send(b, "OnEnable");
        }

        internal static void Deactivate(GameObject root)
        {
            // Only coroutines stop here: no OnDisable is sent, whereas Unity sends OnDisable to
            // each enabled behaviour that goes inactive.
            foreach (var b in root.GetComponentsInChildren<MonoBehaviour>(true))
                b.StopAllCoroutines();
        }

        internal sealed class Routine
        {
            internal IEnumerator body;
            internal MonoBehaviour owner;
            internal bool done;
            internal float wakeTime;
            internal int wakeFrame;

            internal bool Ready() => frameCount >= wakeFrame && Time.time + 1e-4f >= wakeTime;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { body = body, owner = owner };
            owner.routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || routine.done)
            {
                routine.done = true;
                routine.owner.routines.Remove(routine);
                return;
            }
            routine.wakeFrame = frameCount + 1;
            // Anything but WaitForSeconds waits one frame, so a yielded WaitUntil,
            // WaitForEndOfFrame, nested enumerator or Coroutine resumes next frame, whereas Unity
            // waits for its condition, the frame's end or the inner routine's finish.
            routine.wakeTime = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal static void Destroy(Object target)
        {
            if (target != null && !destroyQueue.Contains(target))
                destroyQueue.Add(target);
        }

        private static void EndOfFrame()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var target in queue)
                Remove(target);
            SceneManager.LoadPending();
        }

        internal static void Remove(Object target)
        {
            if (target.destroyed)
                return;
            if (target is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                    Remove(child.gameObject);
                foreach (var c in go.components.Skip(1).ToList())
                    Remove(c);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (target is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    b.StopAllCoroutines();
                    // OnDestroy comes with no OnDisable before it, which Unity would send to an
                    // enabled, active behaviour.
                    if (b.awakened)
                        Send(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
                target.destroyed = true;
        }

        // Instantiate: copies the hierarchy and its components' serialized fields; a reference that
        // points inside the copied hierarchy points at the copy.
        internal static T Clone<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            // Anything other than a GameObject or Component comes back as the same instance,
            // whereas Unity's Instantiate clones any Object, a ScriptableObject included.
            if (!(original is GameObject) && !(original is Component))
                return original;
            var source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Deferred(() =>
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
                copy.transform.SetParent(parent, false);
                place?.Invoke(copy.transform);
            });
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            foreach (var c in source.components)
            {
                var made = c is Transform ? copy.AddComponent(c.GetType()) : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    made.owner = copy;
                    copy.components.Add(made);
                    if (made is MonoBehaviour b)
                        behaviours.Add(b);
                }
                map[c] = made;
            }
            var t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect)
                ((RectTransform)t).sizeDelta = rect.sizeDelta;
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = t;
                t.children.Add(childCopy.transform);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute))
                        && !typeof(Events.UnityEventBase).IsAssignableFrom(field.FieldType))
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out var inside) ? inside : o;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            // Other values, such as an instance of a serializable class or a dictionary, stay
            // shared by reference between original and copy, whereas Unity copies serializable
            // class fields by value and does not copy a dictionary at all.
            return value;
        }
    }
}
