/*
 * Sets a Text's font size once at start, scaled by the screen height against a reference height of
 * 1920 pixels.
 */
using GeneralScripts;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralScripts {
    public class FontAdjustmentScript: MonoBehaviour {
        private float uiBaseScreenHeight = 1920f;
        private float uiScale;
        public int baseFontSize = 100;
        private int scaledFontSize;

        public Text myText;

        private void Start() {
            uiScale = Screen.height / uiBaseScreenHeight;

            // A 1080-pixel-high screen gives 0.5625, so 100 becomes 56.25 and rounds to 56.
            scaledFontSize = Mathf.RoundToInt(baseFontSize * uiScale);

            myText.fontSize = scaledFontSize;
        }
    }
}
