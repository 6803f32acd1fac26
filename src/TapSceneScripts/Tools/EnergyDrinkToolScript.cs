/*
 * Energy drink tool that calls HandleSlowTime with 0.5 when it starts and restores the base
 * falling parameters when it is destroyed. Its lifetime uses the base defaults, 5 seconds plus
 * ToolLevel.
 */
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class EnergyDrinkToolScript : BaseToolScript
    {
        float slowValue = 0.5f;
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
                TapItemsGenerator.HandleSlowTime(slowValue);
            }
            else
            {
                TapItemsGenerator.SetBaseFallingParameters();
            }
        }
    }
}
