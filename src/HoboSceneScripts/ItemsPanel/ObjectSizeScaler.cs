/*
 * Resizes a UI RectTransform in proportion to the screen height over a reference height. Both
 * overloads fetch the RectTransform and share one calculation.
 */
using UnityEngine;

namespace HoboSceneScripts.ItemsPanel
{
    public class ObjectSizeScaler
    {
        float uiScale;
        int scaledHeight;
        int scaledWidth;

        public ObjectSizeScaler()
        {
        }

        public Vector2 ScaleRectTransform<T>(T obj, float baseHeight, float baseWidth, float baseScreenHeight) where T: Component
        {
            RectTransform rect = obj.GetComponent<RectTransform>();
            return CalculateTransform(rect, baseHeight, baseWidth, baseScreenHeight);
        }

        public Vector2 ScaleRectTransform(GameObject obj, float baseHeight, float baseWidth, float baseScreenHeight)
        {
            RectTransform rect = obj.GetComponent<RectTransform>();
            return CalculateTransform(rect, baseHeight, baseWidth, baseScreenHeight);
        }

        private Vector2 CalculateTransform(RectTransform rect, float baseHeight, float baseWidth, float baseScreenHeight)
        {
            // The size is taken from the rect's current size, so scaling the same rect twice
            // compounds.
            baseWidth = rect.rect.width;
            baseHeight = rect.rect.height;

            // For example, a 960 screen against a 1920 reference gives 0.5, so a 200 by 100 rect
            // becomes 100 by 50, rounded to whole units.
            this.uiScale = Screen.height / baseScreenHeight;
            this.scaledHeight = Mathf.RoundToInt(baseHeight * uiScale);
            this.scaledWidth = Mathf.RoundToInt(baseWidth * uiScale);

            rect.sizeDelta = new Vector2(scaledWidth, scaledHeight);

            return rect.sizeDelta;
        }
    }
}
