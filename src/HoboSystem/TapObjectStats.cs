/*
 * Fixed tuning values for the tap scene: which tools are available, the base clicker lifetime, and
 * each object's count, spawn interval and gravity scale.
 */
using System.Collections.Generic;
using Assets.Scripts.GeneralScripts.Model;
using GeneralScripts.Model;

namespace HoboSystem
{
    public static class TapObjectStats
    {
        /// <summary>
        /// Holds enum names as written, such as "Bottle", unlike Tool.Name, which is lowercase, so
        /// compare accordingly.
        /// </summary>
        public static readonly List<string> availableToolsList = new List<string> { ToolType.Bottle.ToString(), ToolType.Can.ToString(), ToolType.Trash.ToString() };
        /// <summary>
        /// PlayerState.ClickerLifetime adds the cloth-level bonus on top of this.
        /// </summary>
        public static readonly float baseClickerLifetime = 30;
        //Count of assets in the scene
        public static readonly int bottleCount = 3;
        public static readonly int canCount = 2;
        public static readonly int trashCount = 30;
        public static readonly int superBottleCount = 1;
        //Generation time in second
        public static readonly float bottleGenerationTime = 1;
        public static readonly float canGenerationTime = 1;
        public static readonly float trashGenerationTime = 0.2f;
        public static readonly float superBottleGenerationTime = 10;
        //Gravity for appropirate objects
        public static readonly float bottleGravityScale = 1;
        public static readonly float canGravityScale = 1;
        public static readonly float trashGravityScale = 1;
        public static readonly float superBottleGravityScale = 1;
    }
}
