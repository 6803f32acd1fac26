using GeneralScripts.Model;
using GeneralScripts;
using System.Collections.Generic;
using System.Linq;
using UIModel = TapSceneScripts.UIModel;
using UnityEngine;
using UnityEngine.UI;

namespace TapSceneScripts.Logic
{
    /// <summary>
    /// Tracks score, catches, coins and food collected during one tap round.
    /// </summary>
    public class ScoreLogic : MonoBehaviour
    {
        public Text scoreText;
        public int score = 0;
        public int collectedCrystalCount = 0;

        /// <summary>
        /// Food is stacked by name; each name appears at most once, with its count.
        /// </summary>
        public List<Food> CollectedFoodList { get; private set; } = new List<Food>();

        private int collectedBottleCount = 0;
        private int collectedCanCount = 0;

        private GameObject tapController;
        private CountAchivements countAchivementsScript;

        // Use this for initialization
        void Start()
        {
            tapController = GameObject.FindGameObjectWithTag("tapController");
            countAchivementsScript = tapController.GetComponent<CountAchivements>();
        }

        /// <summary>
        /// Adds value to current score, not allowing to go under 0
        /// </summary>
        /// <param name="additionalScore">variable score</param>
        public void AddToScore(int additionalScore)
        {
            // The score is clamped so a negative tap never takes it below zero.
            score += additionalScore;
            if (score <= 0)
            {
                score = 0;
            }
            scoreText.text = score.ToString();
        }

        /// <summary>
        /// Increases bottle catch count
        /// </summary>
        public void AddCollectedBottle()
        {
            // Every kind of catch also counts toward the star rating.
            countAchivementsScript.catchCount++;
            collectedBottleCount++;
        }

        /// <summary>
        /// Increases can catch count
        /// </summary>
        public void AddCollectedCan()
        {
            countAchivementsScript.catchCount++;
            collectedCanCount++;
        }

        /// <summary>
        /// Increases money value
        /// </summary>
        public void AddCoin()
        {
            countAchivementsScript.catchCount++;
            // Each coin adds 25 straight to the player's money, not to the score.
            GameControlScript.Instance.Player.Money += 25;
        }

        /// <summary>
        /// Returns collected bottle count
        /// </summary>
        public int GetCollectedBottleNumber()
        {
            return collectedBottleCount;
        }

        /// <summary>
        /// Returns collected can count
        /// </summary>
        public int GetCollectedCanNumber()
        {
            return collectedCanCount;
        }

        /// <summary>
        /// Adds food to collected food list
        /// </summary>
        public void AddFoodToList(UIModel.TapFood passedFood)
        {
            countAchivementsScript.catchCount++;

            // Checks whether corresponding food already exists on the list
            var existingFood = CollectedFoodList.FirstOrDefault(f => passedFood.Name == f.name);
            if (existingFood == null)
            {
                // Adds food to list if there's no corresponding food card
                Food newFood = new Food(passedFood.Name);
                CollectedFoodList.Add(newFood);
            }
            else
            {
                // Increases count of the corresponding food card
                existingFood.count++;
            }
        }
    }
}
