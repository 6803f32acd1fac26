/*
 * Pops a speech dialog on the hobo canvas each time the hobo button is pressed, replacing any
 * earlier one, and removes it after a fixed count of frames.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HoboSceneScripts.HoboPanel
{
    public class DialogCreatorScript : MonoBehaviour
    {
        public GameObject hoboCanvas;
        public GameObject dialogPrefab;
        public Button hoboButton;
        GameObject newDialog;
        bool dialogExist;
        float time;
        /// <summary>
        /// Update counts this in frames, not seconds, so how long a dialog lasts depends on the
        /// frame rate.
        /// </summary>
        float dialogLifeTime = 150;
        GameObject previousDialog;

        void Start()
        {
            hoboButton.onClick.AddListener(CreateDialog);
        }

        void Update()
        {
            if (dialogExist)
            {
                time++;
                if (time >= dialogLifeTime)
                {
                    dialogExist = false;
                    time = 0;
                    DestroyDialog();
                }
            }
        }

        private void CreateDialog()
        {
            if (previousDialog != null)
            {
                // A dialog already destroyed by Update compares equal to null under Unity's object
                // equality, so only a live one reaches here.
                Destroy(previousDialog.gameObject);
                // Resetting the counter gives the new dialog its full lifetime.
                time = 0;
            }
            newDialog = Instantiate(dialogPrefab, new Vector2(hoboButton.transform.position.x, hoboButton.transform.position.y), Quaternion.identity);
            // With worldPositionStays false, the button's coordinates become the dialog's local
            // position under the canvas.
            newDialog.transform.SetParent(hoboCanvas.transform, false);
            previousDialog = newDialog;
            dialogExist = true;
        }

        private void DestroyDialog()
        {
            Destroy(newDialog.gameObject);
        }
    }
}
