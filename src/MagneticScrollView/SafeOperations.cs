/*
 * Static helpers for creating, instantiating, destroying and adding components to GameObjects. The
 * creation overloads all lead to the four-argument NewGameObject, which parents with
 * worldPositionStays set to false.
 */
using MagneticScrollView;
using System;
using UnityEngine;

namespace MagneticScrollView
{
    public static class SafeOperations
    {
        public static GameObject NewGameObject(string name)
        {
            // An empty array, not null, so the constructor that takes components runs with none.
            return NewGameObject(name, null, new Type[] { });
        }

        public static GameObject NewGameObject(string name, Transform parent)
        {
            // A null component list makes the four-argument overload use the name-only
            // constructor.
            return NewGameObject(name, parent, null);
        }

        public static GameObject NewGameObject(string name, params Type[] components)
        {
            return NewGameObject(name, null, components);
        }

        public static GameObject NewGameObject(string name, Transform parent, params Type[] components)
        {
            GameObject newGameObject;

            if (components != null)
                newGameObject = new GameObject(name, components);
            else
                newGameObject = new GameObject(name);

            // False keeps the local transform values; a null parent leaves the object at the scene
            // root.
            newGameObject.transform.SetParent(parent, false);

            return newGameObject;
        }

        public static GameObject Instantiate(GameObject target)
        {
            GameObject newGameObject = GameObject.Instantiate(target);

            return newGameObject;
        }

        public static GameObject Instantiate(GameObject target, Transform parent)
        {
            // The copy is made at the root first, then moved under the parent while keeping its
            // local transform.
            GameObject newGameObject = Instantiate(target);
            newGameObject.transform.SetParent(parent, false);

            return newGameObject;
        }

        public static void Destroy(UnityEngine.Object obj)
        {
            // Unity defers the actual destruction until the end of the current frame.
            UnityEngine.Object.Destroy(obj);
        }

        /// <summary>
        /// Extension method, so it is called as gameObject.SafeAddComponent&lt;T&gt;().
        /// </summary>
        public static T SafeAddComponent<T>(this GameObject gameObject) where T : Component
        {
            return gameObject.AddComponent<T>();
        }
    }
}
