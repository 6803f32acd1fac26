/*
 * Handles a panel's cancel and confirm buttons: cancel resumes time and hides the panel, and
 * confirm resumes time and loads HoboScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GeneralScripts;

namespace TapSceneScripts.UI
{
    public class ReturnPanelScript : MonoBehaviour
    {
        public Button cancelButton;
        public Button confirmButton;

        // Use this for initialization
        void Start()
        {
            cancelButton.onClick.AddListener(CancelAction);
            confirmButton.onClick.AddListener(ExitAction);
        }

        void CancelAction()
        {
            Time.timeScale = 1;
            this.gameObject.SetActive(false);
        }

        void ExitAction()
        {
            // Time.timeScale persists across scene loads, so it is reset first to keep the next
            // scene from starting frozen.
            Time.timeScale = 1;

            SceneManager.LoadScene("HoboScene");
        }
    }
}
