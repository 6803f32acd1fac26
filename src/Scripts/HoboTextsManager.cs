/*
 * At start, shows one randomly chosen line from the HoboTexts component on the same object in
 * dialogText.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Scripts
{
    public class HoboTextsManager : MonoBehaviour {
        private int textNumber;
        private List<string> hoboTextsList;
        private string myFinalText;

        // Use this for initialization
        void Start()
        {
            hoboTextsList = GetComponent<HoboTexts>().hoboTexts;
            // The integer overload of Random.Range excludes its maximum, so every index from 0 to
            // Count - 1 can be drawn.
            textNumber = Random.Range(0, hoboTextsList.Count);
            myFinalText = hoboTextsList[textNumber];
            dialogText.text = myFinalText;
        }

        public Text dialogText;
    }
}
