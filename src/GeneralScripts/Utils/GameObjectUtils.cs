/*
 * Extension method that searches a GameObject's hierarchy, including the object itself and
 * inactive children, for the first transform with an exact name. Returns null when nothing
 * matches.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GeneralScripts.Utils
{
    public static class GameObjectUtils
    {
        public static GameObject FindObject(this GameObject parent, string name)
        {
            Transform[] transforms = parent.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in transforms)
            {
            if (t.name == name)
            {
                return t.gameObject;
            }
            }
            return null;
        }
    }
}
