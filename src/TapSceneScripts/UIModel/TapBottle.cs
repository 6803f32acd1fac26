/*
 * Scores a tapped bottle through the base TapItem handling, then counts it as one collected
 * bottle.
 */
using TapSceneScripts.Logic;
using TapSceneScripts.Model;
using UnityEngine;

namespace TapSceneScripts.UIModel
{
    public class TapBottle : TapItem
    {
        public override void HandleTap(TapItemLogic tapLogic)
        {
            base.HandleTap(tapLogic);
            tapLogic.ScoreLogicScript.AddCollectedBottle();
        }
    }
}
