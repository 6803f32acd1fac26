/*
 * Gives tap-scene tools a common lifetime: each tool object counts its age in Update and destroys
 * itself once it reaches LifeTime. LifeTime grows with ToolLevel, and subclasses override the base
 * and per-level values.
 */
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class BaseToolScript : MonoBehaviour
    {
        float toolLifeTime = 0;

        public virtual float BaseLifeTime { get; } = 5;
        public virtual float LifeTimeIncrease { get; } = 1;

        public virtual float LifeTime
        {
            // Example with the defaults: ToolLevel 3 gives 1 * 3 + 5 = 8 seconds.
            get { return LifeTimeIncrease * ToolLevel + BaseLifeTime; }
        }

        public int ToolLevel { get; set; }

        public float RemainingLifePercent
        {
            // Age divided by LifeTime, so the value rises from 0 at spawn toward 1 when the object
            // is destroyed.
            get { return toolLifeTime / LifeTime; }
        }

        protected virtual void Update()
        {
            toolLifeTime += Time.deltaTime;
            if (toolLifeTime >= LifeTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
