/*
 * Makes a heavier falling brick that ignores taps, so it gives no score and stays active until it
 * falls below the recycle height.
 */
using TapSceneScripts.Logic;
using UnityEngine;

namespace TapSceneScripts.UIModel
{
    public class TapBrick : TapItem
    {
        protected override void Start()
        {
            base.Start();
            GetComponent<Rigidbody2D>().gravityScale = 1.5f;
        }

        public override void HandleTap(TapItemLogic tapLogic)
        {

        }
    }
}
