/*
 * Supplies the coffee tool's lifetime numbers: 5 seconds base plus 1 per level, so level 2 coffee
 * lasts 7 seconds.
 */
using UnityEngine;

namespace ToolScene.Logic
{
    public class CoffeLogic : IToolLogic
    {
        public float baseLifeTime = 5;
        public float lifeIncrease = 1f;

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
