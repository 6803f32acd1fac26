/*
 * Slows falling items for as long as this tool object exists. Start finds the TapItemsGenerator on
 * the tapController object and slows it by 0.4, and OnDestroy restores the base falling
 * parameters.
 */
using TapSceneScripts.UIModel;
using UnityEngine;

namespace TapSceneScripts.Tools
{ 
    public class TabsToolScript : BaseToolScript
    {
        float slowValue = 0.4f;
        public TapItemsGenerator TapItemsGenerator { get; set; }

        // Use this for initialization
        void Start()
        {
            GameObject tapController = GameObject.FindGameObjectWithTag("tapController");
            TapItemsGenerator = tapController.GetComponent<TapItemsGenerator>();
            ApplyEffect(true);
        }

        /// <summary>
        /// This relies on Start having set TapItemsGenerator before the object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            ApplyEffect(false);
        }

        private void ApplyEffect(bool potionBonus)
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
