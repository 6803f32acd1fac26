/*
 * Shows a tap's point value as a short-lived label and then destroys the label's object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace TapSceneScripts
{
    public class TapText : MonoBehaviour {
        public int tapValue;
        private float time;
        public void DisplayText()
        {
            Text textComponent = GetComponent<Text>();
            string s = textComponent.text;
            if(tapValue > 0)
            {
                // Positive values get an explicit plus sign; zero prints as 0 and negatives keep
                // their own minus sign.
                s = string.Format("+{0}", tapValue);
            }
            else
            {
                s = string.Format("{0}", tapValue);
            }
            textComponent.text = s;
        }

        // Update is called once per frame
        void Update()
        {
            // time counts frames, not seconds: it is 0 on the first Update and 1 on the second, so
            // the label is destroyed on its second frame.
            if (time >= 1)
            {
                Destroy(gameObject);
            }
            time++;
        }
    }
}
