/*
 * Drives the tool screen. It reads the player from GameControlScript, shows the balance, and has
 * each ToolHubModel in Tools display the matching tool of the selected group. It also runs a
 * once-per-second loop that pushes each tool's regeneration time and the player's money into the
 * matching ToolAvailableState. ToolScreenRefresh does all of this and can be called again; it
 * restarts the loop so only one copy runs.
 */
using GeneralScripts;
using GeneralScripts.Utils;
using GeneralScripts.Model;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace ToolScene
{
    public class ToolControlScript : MonoBehaviour
    {
        public Text moneyText;

        public GameObject toolAAvailableState;
        public GameObject toolBAvailableState;
        public GameObject toolCAvailableState;

        private List<GameObject> toolsAvailableStates;

        public List<GameObject> WoodPanels;
        public List<GameObject> Tools;

        private PlayerState player;

        /// <summary>
        /// Static, so every instance shares the selected group index and it is kept across
        /// refreshes; it indexes player.ToolGroups.
        /// </summary>
        public static int currentGroupIndex;
        private List<StoredTransform> initialTransforms;

        private TouchPhase touchPhase = TouchPhase.Ended;
        private GameObject touchedTool;
        private Vector3 touchPosWorld;
        private SpriteRenderer renderer;


        private void Start()
        {
            ToolScreenRefresh();
        }

        public void ToolScreenRefresh()
        {
            RefreshMoneytext();
            player = GameControlScript.Instance.Player;

            toolsAvailableStates = new List<GameObject>();
            toolsAvailableStates.Add(toolAAvailableState);
            toolsAvailableStates.Add(toolBAvailableState);
            toolsAvailableStates.Add(toolCAvailableState);

            DisplayTools();

            StopAllCoroutines();
            StartCoroutine(ChangeRegText());
        }

        private IEnumerator ChangeRegText()
        {
            while (true) {
                // Index i also picks from toolsAvailableStates, so the group must not hold more
                // than three tools.
                for (int i=0; i< player.ToolGroups[currentGroupIndex].Tools.Count(); i++) {
                    var tool = player.ToolGroups[currentGroupIndex].Tools[i];
                
                    float leftTime = tool.regenerationTime;

                    ToolAvailableState toolAvailableState = toolsAvailableStates[i].GetComponent<ToolAvailableState>();

                    toolAvailableState.leftTime = leftTime;
                    toolAvailableState.SetUpTextFields();
                    // The buy-time display is shown only while the regeneration time is non-zero.
                    toolAvailableState.SetVisibilityForBuyTime(leftTime != 0);
                    toolAvailableState.SetInteractableButtons(player.Money);
                }
                yield return new WaitForSeconds(1f);
            }
        }

        public void RefreshMoneytext()
        {
            moneyText.text = $"{GameControlScript.Instance.Player.Money}";
        }

        public void DisplayTools()
        {
            ToolGroup currentGroup = player.ToolGroups[currentGroupIndex];
            // The loop runs over the Tools hub list, so currentGroup.Tools needs at least that
            // many entries.
            for (int i = 0; i < Tools.Count; i++)
            {
                GameObject toolHub = Tools[i];
                Tool tool = currentGroup.Tools[i];
                // A tool is available once the player's level reaches its required level; for
                // example, required 3 at level 3 is available.
                bool available = tool.RequiredLevel <= player.Level;

                ToolHubModel model = toolHub.GetComponent<ToolHubModel>();
                model.DisplayTool(currentGroup, tool, available);
            }
        }
    }
}
