/*
 * Coffee tool that slows falling items for its lifetime. Start shows the coffee effect and calls
 * HandleSlowTime with 0.6; OnDestroy hides the effect and restores the base falling parameters.
 * Its lifetime values come from CoffeLogic.
 */
using ToolScene.Logic;
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class CoffeeToolScript : BaseToolScript
    {
        float slowValue = 0.6f;
        CoffeLogic coffeeLogic = new CoffeLogic();
        public override float BaseLifeTime { get { return coffeeLogic.baseLifeTime; }}

        public override float LifeTimeIncrease {get { return coffeeLogic.lifeIncrease; }}

        public TapItemsGenerator TapItemsGenerator { get; set; }

        void Start()
        {
            GameObject tapController = GameObject.FindGameObjectWithTag("tapController");
            TapItemsGenerator = tapController.GetComponent<TapItemsGenerator>();
            ApplyEffect(true);
        }

        void OnDestroy()
        {
            ApplyEffect(false);
        }

        void ApplyEffect(bool potionBonus)
        {
            if (potionBonus)
            {
                // When the tapController has no TapItemsGenerator, both applying and removing the
                // effect do nothing.
                if (TapItemsGenerator != null)
                {
                    TapItemsGenerator.coffeeEffect.SetActive(true);
                    TapItemsGenerator.HandleSlowTime(slowValue);
                }
            }
            else
            {
                if (TapItemsGenerator != null)
                {
                    TapItemsGenerator.coffeeEffect.SetActive(false);
                    TapItemsGenerator.SetBaseFallingParameters();
                }
            }
        }
    }
}
