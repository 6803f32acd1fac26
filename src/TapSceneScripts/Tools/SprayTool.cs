/*
 * Spawns a cleaning prefab chosen by the tool's stage: Brown loads the spray, Silver the rake and
 * Gold the vacuum, each at its own start position. Each call to Use loads the prefab from
 * Resources and creates one instance of it.
 */
using GeneralScripts.Model;
using GeneralScripts.Utils;
using TapSceneScripts.Tools.Common;
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class SprayTool : Object, ITapTool
    {
        Tool tool;
        Object cleanKind;
        Vector2 position;

        public SprayTool(Tool tool)
        {
            this.tool = tool;
        }

        public void Use()
        {
            switch (tool.Stage)
            {
                // Paths are relative to a Resources folder, and the spray and vacuum both start a
                // quarter of the screen width to the right of the origin.
                case ToolStage.Brown: cleanKind = Resources.Load("Prefabs/Spray", typeof(GameObject));
                    position = new Vector2(ScreenUtils.NormalizedScreenWidth * 0.25f, 0);
                    break;
                case ToolStage.Silver: cleanKind = Resources.Load("Prefabs/Rake", typeof(GameObject));
                    position = new Vector2(0, -ScreenUtils.NormalizedScreenHeight/2f);
                    break;
                case ToolStage.Gold: cleanKind = Resources.Load("Prefabs/Vacuum", typeof(GameObject));
                    position = new Vector2(ScreenUtils.NormalizedScreenWidth * 0.25f, 0);
                    break;
            }

            Object.Instantiate(cleanKind, position, Quaternion.identity);
        }
    }
}
