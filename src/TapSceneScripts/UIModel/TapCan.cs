/*
 * Scores a tapped can through the base TapItem handling, then counts one collected can.
 */
using TapSceneScripts.Logic;
using UnityEngine;

namespace TapSceneScripts.UIModel
{
    public class TapCan : TapItem
    {
        public override void HandleTap(TapItemLogic tapLogic)
        {
            base.HandleTap(tapLogic);
            tapLogic.ScoreLogicScript.AddCollectedCan();
        }
    }
}
