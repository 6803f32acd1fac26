/*
 * First-run character setup. Returning players are sent straight to HoboScene; new ones get their
 * look reset, pick a hair version with the arrows, and can start once the name is not empty. All
 * edits go directly into the player's HoboModel, and starting clears FirstGame so later runs skip
 * this scene.
 */
using GeneralScripts;
using GeneralScripts.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace InitialSceneScripts
{
    public class InitialSceneController : MonoBehaviour
    {
        public Image hoboImage;
        public Button arrowLeft;
        public Button arrowRight;
        public Button beginButton;

        HoboModel hoboModel;

        int modelNumber;

        void Start()
        {
            // LoadScene completes on the next frame, so a returning player leaves Start here and
            // keeps the saved look.
            bool firstGame = GameControlScript.Instance.Player.FirstGame;
            if (!firstGame)
            {
                SceneManager.LoadScene("HoboScene");
                return;
            }

            // HoboModel is a class, so this is the player's own object, and every change below
            // edits the player's look.
            hoboModel = GameControlScript.Instance.Player.hoboModel;

            // Resets each part to version 1 so the choices start from a known state.
            hoboModel.hairColourVersion = 1;
            hoboModel.pantiesColourVersion = 1;
            hoboModel.landscapeVersion = 1;
            hoboModel.tatooVersion = 1;
            hoboModel.socksColourVersion = 1;

            arrowLeft.onClick.AddListener(SwipeLeft);
            arrowRight.onClick.AddListener(SwipeRight);

        }

        private void BeginGame()
        {
            // Removed first, so typing more letters keeps a single start handler.
            beginButton.onClick.RemoveListener(LoadHoboScene);
            beginButton.onClick.AddListener(LoadHoboScene);
        }

        private void SwipeRight()
        {
            // Cycles 1, 2, 3, then wraps back to 1.
            modelNumber = hoboModel.hairColourVersion;
            modelNumber++;
            if (modelNumber > 3)
            {
                hoboModel.hairColourVersion = 1;
            }
            else
            {
                hoboModel.hairColourVersion = modelNumber;
            }
            DisplayHoboImage();
        }

        private void SwipeLeft()
        {
            // Cycles the other way, so 1 wraps to 3.
            int modelNumber = hoboModel.hairColourVersion;
            modelNumber--;
            if (modelNumber < 1)
            {
                hoboModel.hairColourVersion = 3;
            }
            else
            {
                hoboModel.hairColourVersion = modelNumber;
            }
            DisplayHoboImage();
        }

        /// <summary>
        /// Editing the name also toggles the start button: a non-empty name shows the active sprite
        /// and attaches the start handler, while an empty one detaches it.
        /// </summary>
        public void TextChanged(string newName)
        {
            hoboModel.name = newName;
            if (newName != string.Empty)
            {
                beginButton.image.sprite = Resources.Load<Sprite>("InitialScene/nextButtonActive");
                BeginGame();
            }
            else
            {
                beginButton.image.sprite = Resources.Load<Sprite>("InitialScene/nextButtonUnactive");
                beginButton.onClick.RemoveListener(LoadHoboScene);
            }
        }

        private void DisplayHoboImage()
        {
            // Loads from Resources, so sprites hairModel1 to hairModel3 must exist under
            // InitialScene.
            hoboImage.sprite = Resources.Load<Sprite>($"InitialScene/hairModel{hoboModel.hairColourVersion}");
        }

        private void LoadHoboScene()
        {
            // Cleared before loading, so Start redirects on the next run.
            GameControlScript.Instance.Player.FirstGame = false;
            SceneManager.LoadScene("HoboScene");
        }
    }
}
