/*
 * Tool describes one collectable tool type with its level, selection and regeneration settings.
 */
using Assets.Scripts.GeneralScripts.Model;
using UnityEngine;

namespace GeneralScripts.Model
{
    public class Tool
    {
        public ToolType ToolType { get; set; }
        public int Level { get; set; }
        public int RequiredLevel { get; set; }
        public bool Selected { get; set; }
        public float regenerationTime { get; set; }

        public float LifeTime { get; set; }

        /// <summary>
        /// Lowercase enum name, so ToolType.Bottle gives "bottle".
        /// </summary>
        public string Name => System.Enum.GetName(typeof(ToolType), ToolType).ToLower();

        public int UpgradePrice
        {
            get
            {
                // Integer division raises the multiplier by one every five levels: level 4 costs
                // 200 and level 5 costs 500.
                return 50 * Level * (Level / 5 + 1);
            }
        }

        public HoboTools effect;
        public float regenerationBaseTime;
        public decimal regenerationBasePrice;

        public ToolStage Stage;
    }
}
