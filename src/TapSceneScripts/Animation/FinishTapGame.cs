/*
 * An animator state behaviour that, on leaving its state, invokes ShowSoldMoney and then
 * SellingEndAction, each only if assigned.
 */
using System;
using UnityEngine;

namespace TapSceneScripts.Animation
{
    public class FinishTapGame : StateMachineBehaviour
    {
        public Action SellingEndAction { get; set; }
        public Action ShowSoldMoney { get; set; }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            ShowSoldMoney?.Invoke();
            SellingEndAction?.Invoke();
        }
    }
}
