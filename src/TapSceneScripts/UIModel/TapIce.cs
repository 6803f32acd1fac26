/*
 * Makes an ice item whose tap freezes every falling item for freezeTime seconds instead of
 * scoring. HandleTap shows the ice effect, moves the ice 25 world units left and starts Freeze.
 * Freeze turns gravity off after 0.02 seconds and back on when the freeze ends. WaitForSeconds
 * uses scaled time, so a pause lengthens the freeze. The coroutine runs on this component, so it
 * only completes while this GameObject stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TapSceneScripts.Logic;
using TapSceneScripts.Model;

namespace TapSceneScripts.UIModel
{
    public class TapIce : TapItem
    {
        public float freezeTime = 2;
        TapItemLogic tapLogic;

        public override void HandleTap(TapItemLogic tapLogic)
        {
            this.tapLogic = tapLogic;
            tapLogic.iceEffect.SetActive(true);
            transform.Translate(new Vector3(-25f, 0f, 0f), Space.World);
            StartCoroutine(Freeze());
        }

        IEnumerator Freeze()
        {
            yield return new WaitForSeconds(0.02f);
            tapLogic.TapItemGeneratorScript.TurnGravity(false);
            yield return new WaitForSeconds(freezeTime);
            tapLogic.iceEffect.SetActive(false);
            tapLogic.TapItemGeneratorScript.TurnGravity(true);
        }
    }
}
