/*
 * Board tool whose lifetime values come from BoardLogic and whose width is scaled by its level
 * when it starts.
 */
using ToolScene.Logic;
using UnityEngine;

namespace TapSceneScripts.Tools
{
    public class BoardToolScript : BaseToolScript
    {
        BoardLogic boardLogic = new BoardLogic();
        public override float BaseLifeTime { get { return boardLogic.baseLifeTime; }
        }

        public override float LifeTimeIncrease { get { return boardLogic.lifeIncrease; }
        }

        void Start()
        {
            SetUpBoardSize();
        }

        void SetUpBoardSize()
        {
            Vector3 baseSize = gameObject.transform.localScale;
            // Only x is scaled, by 0.9 + 0.1 * ToolLevel: level 0 gives 0.9 of the prefab width
            // and level 3 gives 1.2. Height and depth keep the original scale.
            Vector3 newSize = baseSize * (0.9f + (ToolLevel * 0.1f));
            transform.localScale = new Vector3(newSize.x,baseSize.y,baseSize.z); 
        }
    }
}
