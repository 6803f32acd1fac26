/*
 * Supplies the spray tool's lifetime numbers: 8 seconds base plus 1 per level, so a level 2 spray
 * lasts 10 seconds.
 */
using UnityEngine;

namespace ToolScene.Logic
{
    public class SprayLogic : IToolLogic
    {
        public float baseLifeTime = 8;
        public float lifeIncrease= 1f;

        public float BaseLifeTime
        {
            get
            {
                return baseLifeTime;
            }
        }

        public float LifeIncrease
        {
            get
            {
                return lifeIncrease;
            }
        }
    }
}
