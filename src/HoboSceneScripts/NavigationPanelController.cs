/*
 * Navigation button that opens TapScene; when the player's life is too low, the hobo says so and
 * the scene is not loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GeneralScripts;

namespace HoboSceneScripts
{
    public class NavigationPanelController : MonoBehaviour
    {
        public Button tapSceenButton;

        void Start()
        {
            tapSceenButton.onClick.AddListener(OpenTapScene);
        }

        void OpenTapScene()
        {
            var currentPlayer = GameControlScript.Instance.Player;
            // The threshold is a twenty-first of max life, about 4.76 at level 1 where max life is
            // 100.
            if (currentPlayer.Life < currentPlayer.MaxLife / 21f)
            {
                HoboDialog.Instance.ShowDialog("I'm little low on life, we must eat something before taking another ride!", 5);
                return;
            }
            SceneManager.LoadScene("TapScene");
        }
    }
}
