/*
 * Fills the locked view of a tool: loads two sprites from Resources by tool name and shows the
 * required level as rich text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GeneralScripts.Model;

namespace ToolScene
{
    public class ToolUnavailableState : MonoBehaviour, IDisplayTool
    {
        public TextMeshProUGUI UnavailableLevel;

        public GameObject unavailableTool;
        public GameObject toolIcon;

        public void DisplayTool(Tool tool)
        {

            Sprite sprite = Resources.Load<Sprite>($"ToolScreen/{tool.Name}Unavailable");
            unavailableTool.GetComponent<SpriteRenderer>().sprite = sprite;

            Sprite iconSprite = Resources.Load<Sprite>($"GeneralSprites/{tool.Name}");
            toolIcon.GetComponent<Image>().sprite = iconSprite;

            // The size tags shrink the LVL label and enlarge the level number on the next line.
            UnavailableLevel.text = $"<size=60%>LVL \n <size=110%>{tool.RequiredLevel}";
        }
    }
}
