/*
 * Runs a food inventory screen: at start it builds one slot per entry in the player's collected
 * food and wires the use button to UseFoodAction. CardChanges records which card was picked.
 * UseFoodAction spends one unit of that card's food to heal by a percentage of maximum life, then
 * removes emptied entries and their card. The use button is disabled when the list is empty or
 * life is already full, both at setup and after each use.
 */
using GeneralScripts;
using GeneralScripts.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ItemsScene
{
    public class ItemsManagment : MonoBehaviour
    {
        public Button useButton;
        public GameObject noFoodText;
        public GameObject slotPrefab;
        public GameObject scrollViewPort;

        /// <summary>
        /// CardChanges sets this and currentCardObject together, and UseFoodAction reads them.
        /// </summary>
        private FoodCard currentFood;
        private GameObject healthObject;
        private HealthScript healthScript;
        private GameObject currentCardObject;
        private PlayerState player;

        // Use this for initialization
        void Start()
        {
            player = GameControlScript.Instance.Player;
            healthObject = GameObject.FindGameObjectWithTag("healthBar");
            healthScript = healthObject.GetComponent<HealthScript>();
            useButton.onClick.AddListener(UseFoodAction);
            SetUpFoodSlots();
        }

        /// <summary>
        /// Setups food slots basing on previous catches
        /// </summary>
        public void SetUpFoodSlots()
        {
            List<Food> collectedFood = GameControlScript.Instance.Player.CollectedFood;
            for (int i = 0; i < collectedFood.Count; i++)
            {
                // Each slot is parented to the scroll view port, and its child FoodCard shows one
                // Food entry.
                GameObject newSlot = Instantiate(slotPrefab, scrollViewPort.transform);
                FoodCard foodCard = newSlot.GetComponentInChildren<FoodCard>();
                foodCard.DisplayFood(collectedFood[i]);
            }

            noFoodText.SetActive(collectedFood.Count == 0);
            useButton.interactable = collectedFood.Count != 0;
            // Full life disables use even when food exists, since UseFoodAction heals only below
            // MaxLife.
            if (player.Life == player.MaxLife)
            {
                useButton.interactable = false;
            }
        }

        /// <summary>
        /// Changes current card so right card can be used
        /// </summary>
        /// <param name="foodCardObject">food card object</param>
        public void CardChanges(GameObject foodCardObject)
        {
            // A null argument keeps the previous selection.
            if (foodCardObject == null)
                return;

            currentCardObject = foodCardObject;
            currentFood = foodCardObject.GetComponent<FoodCard>();
        }

        /// <summary>
        /// Handles food use
        /// </summary>
        private void UseFoodAction()
        {
            PlayerState player = GameControlScript.Instance.Player;
            // Nothing happens until CardChanges has selected a card that holds food.
            if (player == null || currentFood == null || currentFood.CurrentFood == null)
                return;

            if (player.Life < player.MaxLife)
            {
                // lifeBonus is a percentage of MaxLife: a bonus of 25 with MaxLife 200 restores
                // 50.
                float healthToRestore = player.MaxLife * (currentFood.CurrentFood.lifeBonus / 100f);
                healthScript.HandleHealthChange(healthToRestore, true);
                currentFood.CurrentFood.count--;
                if (currentFood.CurrentFood.count == 0)
                {
                    // Every entry whose count reached zero leaves the player's list, and the
                    // selected card object is destroyed.
                    GameControlScript.Instance.Player.CollectedFood.RemoveAll(f => f.count == 0);
                    Destroy(currentCardObject);
                }
                currentFood.DisplayFood(currentFood.CurrentFood);
            }
            // These checks run even when no food was used, so the empty and full-life states hold
            // after every press.
            if (player.CollectedFood.Count == 0)
            {
                noFoodText.SetActive(true);
                useButton.interactable = false;
            }
            if (player.Life == player.MaxLife)
            {
                useButton.interactable = false;
            }
        }
    }
}
