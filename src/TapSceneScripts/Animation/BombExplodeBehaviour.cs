/*
 * An animator state behaviour that runs an optional callback, assigned from code, when the
 * animator leaves the state it is attached to.
 */
using System;
using UnityEngine;

namespace TapSceneScripts.Animation
{
    public class BombExplodeBehaviour : StateMachineBehaviour
    {
        public Action ExplosionEndAction { get; set; }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            ExplosionEndAction?.Invoke();
        }
    }
}
