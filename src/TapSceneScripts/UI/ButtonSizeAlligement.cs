/*
 * Scales a button's preferred layout size against a 1920-pixel reference height, once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TapSceneScripts.UI
{
    public class ButtonSizeAlligement : MonoBehaviour {
        float uiBaseScreenHeight = 1920f;
        float uiScale;
        public Button itemButton;
        public int baseButtonHeigh = 260;
        public int baseButtonWidth = 1000;   
        // Use this for initialization
        void Start ()
        {
            
            LayoutElement itemLayoutElement = itemButton.GetComponent<LayoutElement>();

            // For example, a 1280-pixel screen gives a scale of 0.667, so 260 by 1000 becomes 173
            // by 667.
            uiScale = Screen.height / uiBaseScreenHeight;
            itemLayoutElement.preferredHeight = Mathf.RoundToInt(baseButtonHeigh * uiScale);
            itemLayoutElement.preferredWidth = Mathf.RoundToInt(baseButtonWidth * uiScale);
        } }
}
