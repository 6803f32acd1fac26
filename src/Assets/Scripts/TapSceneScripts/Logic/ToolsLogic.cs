/*
 * Creates tool objects from prefabs by tool type and places them at offsets scaled to the screen
 * size. Each one is deactivated and given the tool's level through its BaseToolScript. The screen
 * dimensions are cached lazily: a zero in either field means they are not yet read, so both Start
 * and GetToolBehaviour load them, and a call that arrives before Start still has them.
 */
using Assets.Scripts.GeneralScripts.Model;
using GeneralScripts.Model;
using GeneralScripts.Utils;
using TapSceneScripts.Tools;
using UnityEngine;
using ToolType = Assets.Scripts.GeneralScripts.Model.ToolType;

namespace Assets.Scripts.TapSceneScripts.Logic
{
    class ToolsLogic : MonoBehaviour
    {
        public GameObject board;
        public GameObject coffee;
        public GameObject spray;

        private float normalizedScreenHeight;
        private float normalizedScreenWidth;

        private void Start()
        {
            if (normalizedScreenHeight == 0 || normalizedScreenWidth == 0)
            {
                SetScreenUtils();
            }
        }

        /// <summary>
        /// Returns a new, inactive instance for Coffee, Board or Spray, and null for any other
        /// type. The caller owns the returned object.
        /// </summary>
        public GameObject GetToolBehaviour(Tool tool)
        {
            if (normalizedScreenHeight == 0 || normalizedScreenWidth == 0)
            {
                SetScreenUtils();
            }
            switch (tool.ToolType)
            {
                case ToolType.Coffee:
                    Vector3 positionCoffee = new Vector3(0, 0, 0);
                    var coffeeInstance = Object.Instantiate(coffee, positionCoffee, Quaternion.identity);
                    SetupToolBehaviour(tool, coffeeInstance);
                    return coffeeInstance;
                case ToolType.Board:
                    // The board sits below the centre by a fifth of the screen height. For
                    // example, a normalized height of 10 puts it at y = -2.
                    Vector3 positionBoard = new Vector3(0, -normalizedScreenHeight * 0.2f, 0);
                    var boardInstance = Object.Instantiate(board, positionBoard, Quaternion.identity);
                    SetupToolBehaviour(tool, boardInstance);
                    return boardInstance;
                case ToolType.Spray:
                    // The spray sits right of centre by a fifth of the width. A width of 6 gives x
                    // = 1.2.
                    Vector3 positionSpray = new Vector3(normalizedScreenWidth * 0.2f, 0, 0);
                    var sprayInstance = Object.Instantiate(spray, positionSpray, Quaternion.identity);
                    SetupToolBehaviour(tool, sprayInstance);
                    return sprayInstance;
                default:
                    return null;
            }
        }

        private void SetupToolBehaviour(Tool tool, GameObject toolBehaviour)
        {
            // The result of GetComponent is used unchecked, so every tool prefab must carry a
            // BaseToolScript.
            toolBehaviour.SetActive(false); // tool behaviour should be inactivate at first
            BaseToolScript toolScript = toolBehaviour.GetComponent<BaseToolScript>();
            toolScript.ToolLevel = tool.Level;
        }

        private void SetScreenUtils()
        {
            normalizedScreenHeight = ScreenUtils.NormalizedScreenHeight;
            normalizedScreenWidth = ScreenUtils.NormalizedScreenWidth;
        }
    }
}
