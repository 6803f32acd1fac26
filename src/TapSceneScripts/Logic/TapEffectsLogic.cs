using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TapSceneScripts.Logic
{
    /// <summary>
    /// Tap effect logic class
    /// </summary>
    public class TapEffectsLogic : MonoBehaviour
    {
        /// <summary>
        /// A pool of text objects reused in turn, so several tap numbers can animate at the same
        /// time.
        /// </summary>
        public List<GameObject> tapValues;

        private int tapValueIndex;

        /// <summary>
        /// Displays tap text effect
        /// </summary>
        /// <param name="position">text display position</param>
        /// <param name="tapValue">passed tap value</param>
        public void DisplayTapText(Vector3 position, int tapValue)
        {
            // Sets tap text values and triggers it's animation
            GameObject currentTapText = tapValues[tapValueIndex];
            // The pool needs at least one entry; an empty list makes both the indexer and the
            // modulo throw.
            currentTapText.transform.position = position;
            Text currentTapTextValue = currentTapText.GetComponentInChildren<Text>();
            currentTapTextValue.text = string.Format("{0}", tapValue);

            // Sets text color according to the tap value
            if (tapValue > 0)
            {
                // Zero counts as negative and is shown in red.
                currentTapTextValue.color = Color.green;
            }
            else
            {
                currentTapTextValue.color = Color.red;
            }

            Animator animator = currentTapText.GetComponent<Animator>();
            animator.SetTrigger("Show");

            // Sets list index to animate next value
            tapValueIndex = (tapValueIndex + 1) % tapValues.Count;
        }
    }
}
