/*
 * Scores a tapped coin through the base TapItem handling, then calls AddCoin on the score logic.
 */
using TapSceneScripts.Logic;
using UnityEngine;

namespace TapSceneScripts.UIModel
{
    public class TapCoin : TapItem
    {
        public override void HandleTap(TapItemLogic tapLogic)
        {
            base.HandleTap(tapLogic);
            tapLogic.ScoreLogicScript.AddCoin();
        }
    }
}
