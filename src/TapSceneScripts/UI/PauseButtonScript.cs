/*
 * Pauses the game when its button is clicked by setting Time.timeScale to 0 and showing the pause
 * panel, and time stays frozen until something restores the scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TapSceneScripts.UI
{
    public class PauseButtonScript : MonoBehaviour {
    public GameObject pausePanel;
    Button pauseButton;
    // Use this for initialization
    void Start () {
        pauseButton = GetComponent<Button>();
        pauseButton.onClick.AddListener(PauseGame);
    }

    void PauseGame()
    {
        Time.timeScale = 0;
        pausePanel.SetActive(true);
    }
    }

}
