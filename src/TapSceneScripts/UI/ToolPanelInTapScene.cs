/*
 * Fills up to three tool slots in the tap scene with the player's ready tools. Start keeps the
 * tools from the first tool group that have no regeneration time left and whose required level the
 * player meets. It then binds each tool to the slot at the same index. Each slot's
 * ToolMechanicsScript receives its tool and behaviour before myStart and ButtonSetUp run.
 */
using Assets.Scripts.TapSceneScripts.Logic;
using GeneralScripts;
using GeneralScripts.Model;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TapSceneScripts.UI
{
    public class ToolPanelInTapScene : MonoBehaviour
    {
        ToolsLogic toolsLogic;
        public GameObject slot1;
        public GameObject slot2;
        public GameObject slot3;

        List<GameObject> toolSlots;
        List<Tool> chosenTools;
        // Use this for initialization
        void Start()
        {
            toolsLogic = GetComponent<ToolsLogic>();
            toolSlots = new List<GameObject>();
            toolSlots.Add(slot1);
            toolSlots.Add(slot2);
            toolSlots.Add(slot3);
            chosenTools = GameControlScript.Instance.Player.ToolGroups[0].Tools.Where(t => t.regenerationTime == 0 && t.RequiredLevel <= GameControlScript.Instance.Player.Level).ToList();

            if (chosenTools != null)
            {
                // This assumes at most three tools qualify, and any slot without a tool is left
                // untouched.
                for (int i = 0; i < chosenTools.Count; i++)
                {
                    var tool = chosenTools[i];
                    var toolSlot = toolSlots[i];
                    var toolMechanics = toolSlot.GetComponent<ToolMechanicsScript>();
                    toolMechanics.CurrentTool = tool;
                    toolMechanics.ToolBehaviour = toolsLogic.GetToolBehaviour(tool);
                    toolMechanics.myStart();
                    toolMechanics.ButtonSetUp(true);
                }
            }
        }
    }
}
