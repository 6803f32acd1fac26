/*
 * Sets up the hobo scene: shows scene objects for as many shelters and containers as the player
 * has acquired, then binds scene objects to the player's items by index and lets each draw its
 * state. The Shelters and Containers lists must be ordered to match the player's lists.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralScripts;
using UnityEngine;

namespace HoboSceneScripts
{
    public class HoboSceneManager : MonoBehaviour
    {
        public List<GameObject> Shelters;
        public List<GameObject> Containers;

        void Start()
        {
            // Activation runs before binding; GetComponent still finds SceneElement on inactive
            // objects, so hidden ones are bound too.
            SetActiveElements();
            SetElementsInScreen();
        }

        public void SetActiveElements()
        {
            var acquiredShelterCount = GameControlScript.Instance
                .Player.Shelters.Where(s => s.Acquired).ToList().Count();
            var acquiredContainersCount = GameControlScript.Instance
                .Player.Containers.Where(c => c.Acquired).ToList().Count();

            DisplayPassiveInScene(Shelters, acquiredShelterCount);
            DisplayPassiveInScene(Containers, acquiredContainersCount);
        }

        public void SetElementsInScreen()
        {
            var shelters = GameControlScript.Instance.Player.Shelters;
            var containers = GameControlScript.Instance.Player.Containers;

            for (int i = 0; i < shelters.Count - 1; i++)
            {
                var element = Shelters[i].GetComponent<SceneElement>();
                element.thisItem = shelters[i];
                // thisItem must be set before MyStart, because DisplayItem reads it.
                element.MyStart();
            }

            for (int i = 0; i < containers.Count - 1; i++)
            {
                var element = Containers[i].GetComponent<SceneElement>();
                element.thisItem = containers[i];
                element.MyStart();
            }
        }

        /// <summary>
        /// Hides every object, then shows the first passiveLevel of them; with 2 acquired shelters,
        /// Shelters[0] and [1] are shown. A count larger than the list throws.
        /// </summary>
        private void DisplayPassiveInScene(List<GameObject> sceneElements, int passiveLevel)
        {
            sceneElements.ForEach(s =>
            {
                s.SetActive(false);
            });

            for (int i = 0; i < passiveLevel; i++)
            {
                sceneElements[i].SetActive(true);
            }
        }
    }
}
