/*
 * Sets a button's preferred layout height once at start, scaled by the screen height against a
 * reference height of 1920 pixels.
 */
using GeneralScripts;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralScripts {
    public class ButtonSizeController: MonoBehaviour {
        private float uiBaseScreenHeight = 1920f;
        private float uiScale;
        private int baseButtonHeight = 260;
        private int scaledButtonHeight;

        public Button myButton;

        private void Start() {
            uiScale = Screen.height / uiBaseScreenHeight;

            // A 960-pixel-high screen gives a scale of 0.5, so 260 becomes 130; the button must
            // carry a LayoutElement.
            scaledButtonHeight = Mathf.RoundToInt(baseButtonHeight * uiScale);

            myButton.GetComponent<LayoutElement>().preferredHeight = scaledButtonHeight;
        }
    }
}
