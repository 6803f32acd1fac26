// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): names, tags, activation, components, Instantiate, Destroy and DontDestroyOnLoad.
// Unity itself is not here; Engine.cs runs the messages and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = string.Empty;

        public virtual string name { get => objectName; set => objectName = value; }

        private static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, null, copy =>
            {
                copy.position = position;
                copy.rotation = rotation;
            });

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : (GameObject)target;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool kept;
        internal bool isAsset;
        internal bool awakened;
        private string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            // Every component is in place before any of them wakes, as in a loaded scene.
            Engine.Deferred(() =>
            {
                foreach (var type in components)
                    AddComponent(type);
            });
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            components.Add(new Transform { owner = this });
            if (!asset)
                Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Any string is stored here, whereas Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (destroyed)
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (value == activeSelfValue)
                return;
            var wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (!wasActive && activeInHierarchy)
                Engine.Activate(this);
            else if (wasActive && !activeInHierarchy)
                Engine.Deactivate(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return new T[0];
            var found = components.OfType<T>().ToList();
            foreach (var child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.type) == null)
                    AddComponent(need.type);
            if (typeof(Transform).IsAssignableFrom(type))
                return ReplaceTransform(type);
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        // A RectTransform takes the plain Transform's place, keeping its family and values.
        private Component ReplaceTransform(Type type)
        {
            var old = transform;
            if (old.GetType() == type)
                return old;
            var replacement = (Transform)Activator.CreateInstance(type, true);
            replacement.owner = this;
            replacement.parentTransform = old.parentTransform;
            replacement.children.AddRange(old.children);
            replacement.localPosition = old.localPosition;
            replacement.localRotation = old.localRotation;
            replacement.localScale = old.localScale;
            foreach (var child in old.children)
                child.parentTransform = replacement;
            if (old.parentTransform != null)
                old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = replacement;
            components[0] = replacement;
            return replacement;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws; among several
        /// matches the earliest made is returned.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool behaviourEnabled = true;

        public bool enabled
        {
            get => behaviourEnabled;
            set
            {
                // Turning the behaviour off sends no OnDisable here, unlike Unity; its Update
                // stops only because Engine.Frame checks enabled.
                var wasOn = behaviourEnabled;
                behaviourEnabled = value;
                if (!wasOn && value && this is MonoBehaviour m && owner.activeInHierarchy)
                    Engine.Enable(m);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;
        internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts even when the object is inactive, whereas Unity refuses and logs
            // an error; the Coroutine returned is not tied to the routine.
            Engine.StartRoutine(this, routine);
            return new Coroutine();
        }

        public void StopAllCoroutines()
        {
            foreach (var routine in routines)
                routine.done = true;
            routines.Clear();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine { }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
