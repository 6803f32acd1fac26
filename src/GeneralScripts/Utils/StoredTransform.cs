/*
 * Plain holder for a saved position and scale.
 */
using UnityEngine;

namespace GeneralScripts.Utils
{
    public class StoredTransform
    {
        public StoredTransform()
        {
        }

        public Vector3 Position { get; set; }
        public Vector3 Scale { get; set; }
    }
}
