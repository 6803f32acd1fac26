/*
 * Runs the "lost" panel: on start it stops the clock and alarm sounds and plays the optional lost
 * sound. Its back button then returns to the result canvas, flagging the run as lost on
 * TapResultScript.
 */
using UnityEngine;
using GeneralScripts.Model;
using GeneralScripts;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TapSceneScripts
{
    public class TapLostScript : MonoBehaviour
    {
        public AudioSource alarmSound;
        public AudioSource tickingsound;
        public Button backButton;
        public Canvas resultCanvas;
        public GameObject resultPanel;
        public AudioSource lostSound;
        public GameObject tapSceneControler;
        private ClockController clockController;

        // Start is called before the first frame update
        void Start()
        {
            clockController = tapSceneControler.GetComponent<ClockController>();
            clockController.playing = false;
            if ((alarmSound != null && alarmSound.isPlaying) || (tickingsound != null && tickingsound.isPlaying))
            {
                if (alarmSound != null) alarmSound.Stop();
                if (tickingsound != null) tickingsound.Stop();
            }
            backButton.onClick.AddListener(Return);
            if (lostSound != null)
            {
                lostSound.Play();
            }
        }

        /// <summary>
        /// Marks the run as lost and lets TapResultScript.CheckNewLevel choose between the level-up
        /// panel and the achievements. That script's Start must already have run, because
        /// CheckNewLevel uses the player and level it captured.
        /// </summary>
        private void Return()
        {
            gameObject.SetActive(false);
            resultCanvas.gameObject.SetActive(true);
            TapResultScript script = resultPanel.GetComponent<TapResultScript>();
            script.lostGame = true;
            script.CheckNewLevel();
        }
    }
}
