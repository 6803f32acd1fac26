/*
 * Records the group and tool a hub shows and toggles between its available and unavailable child
 * objects. It then passes the tool to the IDisplayTool component on both children.
 */
using GeneralScripts;
using GeneralScripts.Model;
using UnityEngine;
using UnityEngine.UI;

namespace ToolScene
{
    public class ToolHubModel : MonoBehaviour
    {
        public GameObject AvailableState;
        public GameObject UnavailableState;

        public ToolGroup CurrentGroup { get; private set; }
        public Tool CurrentTool { get; private set; }

        public void DisplayTool(ToolGroup group, Tool tool, bool available)
        {
            CurrentGroup = group;
            CurrentTool = tool;

            AvailableState.SetActive(available);
            UnavailableState.SetActive(!available);

            IDisplayTool availableDisplayTool = AvailableState.GetComponent<IDisplayTool>();
            IDisplayTool unavailableDisplayTool = UnavailableState.GetComponent<IDisplayTool>();

            // Both children are filled even though one is hidden, so each needs an IDisplayTool
            // component.
            availableDisplayTool.DisplayTool(tool);
            unavailableDisplayTool.DisplayTool(tool);  
        }
    }
}
