/*
 * Scores a tapped trash item through the base TapItem handling, then applies its damage through
 * HealthScript.
 */
using TapSceneScripts.Logic;
using TapSceneScripts.Model;
using UnityEngine;

namespace TapSceneScripts.UIModel
{
    public class TapTrash : TapItem
    {
        public int damage;

        public override void HandleTap(TapItemLogic tapLogic)
        {
            base.HandleTap(tapLogic);
            tapLogic.HealthScript.HandleHealthChange(damage, false);
        }
    }
}
