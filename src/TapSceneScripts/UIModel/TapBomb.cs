/*
 * Makes a bomb item that explodes when tapped: it plays an explosion animation, pushes every
 * active pooled item away and applies its damage through HealthScript at once. The base TapItem
 * scoring and deactivation wait until the animation's behaviour reports that the explosion has
 * ended.
 */
using System.Linq;
using TapSceneScripts.Animation;
using TapSceneScripts.Logic;
using TapSceneScripts.Model;
using UnityEngine;

namespace TapSceneScripts.UIModel
{
    public class TapBomb : TapItem
    {
        Animator animator;
        BombExplodeBehaviour bombExplodeBehaviour;

        private readonly string explosionAnimationKey = "explode";

        public float damage = 30;
        public float bombPower = 25;
        public float radius = 25;

        protected override void Start()
        {
            base.Start();

            animator = gameObject.GetComponent<Animator>();
            bombExplodeBehaviour = animator.GetBehaviour<BombExplodeBehaviour>();
        }

        public override void HandleTap(TapItemLogic tapLogic)
        {
            // The captured base call runs only when BombExplodeBehaviour invokes
            // ExplosionEndAction, so the bomb stays visible during the animation.
            bombExplodeBehaviour.ExplosionEndAction = () => { base.HandleTap(tapLogic); };
            animator.SetTrigger("bombExplode");
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            // Putting the body to sleep halts the bomb's motion while it explodes.
            body.Sleep();

            var pooledItems = tapLogic.TapItemGeneratorScript
                .TapRangesPool
                .SelectMany(t => t.TappablesPool);

            foreach (var item in pooledItems)
            {
                if (!item.activeInHierarchy)
                {
                    continue;
                }

                Rigidbody2D itemBody = item.GetComponent<Rigidbody2D>();
                if (itemBody != null)
                {
                    ExplosionForce2D.AddExplosionForce(itemBody, bombPower, gameObject.transform.position, radius);
                }
            }

            tapLogic.HealthScript.HandleHealthChange(damage, false);
        }
    }
}
