/*
 * Places copies of the two wall prefabs at start, one just beyond each side edge of the screen and
 * both at half the screen height. Each wall's width is its RectTransform width divided by 100, and
 * the screen size comes from ScreenUtils. Each wall is centred half its width beyond the edge, so
 * its inner face lines up with the edge.
 */
using GeneralScripts.Utils;
using UnityEngine;

namespace TapSceneScripts.Logic
{
    public class ObstaclesGenerationLogic : MonoBehaviour
    {
        public GameObject leftWall;
        public GameObject rightWall;

        /// <summary>
        /// Both positioning methods overwrite this field, so after Start it holds the right wall's
        /// width.
        /// </summary>
        private float wallObstacleWidth;
        private float screenHeight;
        private float screenWidth;

        /// <summary>
        /// Creates screen boards painted as comonents
        /// </summary>
        void Start()
        {
            screenHeight = ScreenUtils.NormalizedScreenHeight;
            screenWidth = ScreenUtils.NormalizedScreenWidth;
            PositionLeftWall();
            PositionRightWall();
        }

        private void PositionLeftWall()
        {
            wallObstacleWidth = leftWall.GetComponent<RectTransform>().rect.width / 100;
            // Mirrors the right wall: screenWidth 10 and wall 1 puts the centre at x = -5.5.
            Vector2 newPosition = new Vector2((-screenWidth - wallObstacleWidth) / 2, screenHeight / 2);
            // The copy is moved; the assigned prefab keeps its own position.
            GameObject newWall = Instantiate(leftWall);
            newWall.transform.position = newPosition;
        }

        private void PositionRightWall()
        {
            wallObstacleWidth = rightWall.GetComponent<RectTransform>().rect.width / 100;
            // For example, a screen width of 8 and a wall of 2 put the centre at x = 5, so the
            // inner face sits at 4, the right edge.
            Vector2 newPosition = new Vector2((screenWidth + wallObstacleWidth) / 2, screenHeight / 2);
            GameObject newWall = Instantiate(rightWall);
            newWall.transform.position = newPosition;
        }
    }
}
