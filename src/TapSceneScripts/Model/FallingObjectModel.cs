/*
 * ApplySlowTime scales the spawn interval and gravity by one factor, e.g. 0.5 halves both;
 * TappableRangeModel pairs a cumulative bound with instances.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TapSceneScripts.Model
{
    public class FallingObjectModel
    {
        public float GenerationTime { get; set; }
        public int Count { get; set; }
        public float GravityScale { get; set; }

        public void ApplySlowTime(float slow)
        {
            GenerationTime *= slow;
            GravityScale *= slow;
        }

    }

    public class TappableRangeModel
    {
        /// <summary>
        /// Upper bound of this group's slice of [0,1]; the slice starts at the previous model's
        /// Range.
        /// </summary>
        public float Range { get; set; }
        public List<GameObject> TappablesPool { get; set; }
    }
}
