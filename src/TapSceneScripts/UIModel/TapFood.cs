/*
 * Makes a collectable food item named after its GameObject; when tapped, it is scored and then
 * added to the score logic's food list.
 */
using Assets.Scripts.TapSceneScripts.UIModel;
using System.Collections.Generic;
using TapSceneScripts.Logic;
using TapSceneScripts.Model;
using UnityEngine;

namespace TapSceneScripts.UIModel
{
    public class TapFood : CollectableTapItem
    {
        public string Name { get; set; }

        protected override void Start()
        {
            base.Start();
            string toRemove = "(Clone)";

            string str = this.gameObject.name;
            int index = str.IndexOf(toRemove);
            // Instantiate appends (Clone) to the names of copies, so Apple(Clone) becomes Apple,
            // and only the first occurrence is removed.
            string result = (index < 0) ? str : str.Remove(index, toRemove.Length);

            this.Name = result;
        }

        public override void HandleTap(TapItemLogic tapLogic)
        {
            base.HandleTap(tapLogic);
            tapLogic.ScoreLogicScript.AddFoodToList(this);
        }
    }
}
