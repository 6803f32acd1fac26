/*
 * Hides an assigned GameObject when the animator leaves the state this behaviour is attached to,
 * ending a one-shot effect.
 */
using UnityEngine;

namespace TapSceneScripts.Animation
{
    public class EffectBehaviour : StateMachineBehaviour
    {
        public GameObject gameObject;

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            gameObject.SetActive(false);
        }
    }
}
