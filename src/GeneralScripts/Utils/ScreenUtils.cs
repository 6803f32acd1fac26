/*
 * Camera view size in world units: orthographicSize is half the height, and the width scales by
 * the aspect ratio. Size 5 at 1920x1080 gives 10 by about 17.8.
 */
using UnityEngine;

namespace GeneralScripts.Utils
{
    public class ScreenUtils
    {
        public ScreenUtils()
        {
        }

        public static float NormalizedScreenHeight
        {
            get => Camera.main.orthographicSize * 2;
        }

        public static float NormalizedScreenWidth
        {
            // Multiplying before dividing keeps the division in float.
            get => Camera.main.orthographicSize * 2 * Screen.width / Screen.height;
        }
    }
}
