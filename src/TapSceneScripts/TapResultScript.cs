/*
 * Builds the end-of-run result screen and commits the run to the player state. Start reads the
 * bottle, can, score and food counts from ScoreLogic and prices them by player level. In this
 * order it then shows the pre-run money, merges collected food, adds experience and money, and
 * fills the texts and item slots. Finally it routes to the lost panel when no lives remain, or
 * else to the level-up check. The two sell buttons store scene-loading and money-refresh callbacks
 * on the animator's FinishTapGame behaviour and then fire the "selling" trigger.
 */
using GeneralScripts;
using GeneralScripts.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Animations;
using TapSceneScripts.Animation;
using TapSceneScripts.Logic;

namespace TapSceneScripts
{
    public class TapResultScript : MonoBehaviour
    {
        public AudioSource alarmSound;
        public AudioSource tickingsound;
        public GameObject tapController;
        public GameObject levelPanel;
        public GameObject lostPanel;

        public Text levelText;
        public Text resultText;
        public Text bottlesCountText;
        public Text cansCountText;
        public Text bottlePaimentText;
        public Text canPaymentText;
        public Text moneyText;

        public Canvas resultCanvas;

        public List<GameObject> CollectedItemsImages;
        public List<GameObject> CollectedItemsLabels;

        public bool lostGame;

        private TapSceneScripts.Logic.ScoreLogic scoreLogicScript;

        /// <summary>
        /// Base earnings of this run (bottles plus cans), before the ad-bonus doubling that
        /// SaveProgress applies.
        /// </summary>
        public int paymentAfterTap;
        private int bottlesPayment;
        private int cansPayment;
        private int singleBottlePayment;
        private int singleCanPayment;
        private int collectedBottlesCount;
        private int collectedCanCount;
        private int playerLvl;

        private Bottle bottleObject;
        private Can canObject;

        private double money;
        private double score;

        private CountAchivements countAchivements;

        public Button sellButton;
        public Button sellAndPlayButton;

        private Animator animator;
        private FinishTapGame finishGameBehaviour;

        private PlayerState player;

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

            player = GameControlScript.Instance.Player;

            bottleObject = new Bottle();
            canObject = new Can();

            animator = GetComponent<Animator>();
            finishGameBehaviour = animator.GetBehaviour<FinishTapGame>();

            countAchivements = tapController.GetComponent<CountAchivements>();
            scoreLogicScript = tapController.GetComponent<ScoreLogic>();

            collectedBottlesCount = scoreLogicScript.GetCollectedBottleNumber();
            collectedCanCount = scoreLogicScript.GetCollectedCanNumber();

            // Totals use level-scaled unit prices without the ad bonus, which SaveProgress applies
            // to the sum. The single prices below include the bonus, so the displayed rate matches
            // what is credited per item.
            bottlesPayment = CalculateBottlePayment(bottleObject.price, collectedBottlesCount);
            cansPayment = CalculateCanPayment(canObject.price, collectedCanCount);
            singleBottlePayment = GetSingleBottlePrice(bottleObject.price);
            singleCanPayment = GetSingleCanPrice(canObject.price);
            score = scoreLogicScript.score;

            // Captured before SaveProgress adds experience, so CheckNewLevel can detect a level
            // change caused by this run.
            playerLvl = player.Level;
            paymentAfterTap = bottlesPayment + cansPayment;

            // Runs before SaveProgress, so the text first shows the balance from before this run;
            // the ShowSoldMoney callback set by the sell buttons refreshes it.
            RefreshMoneyText();
            SaveCollectedFood();
            SaveProgress();
            DisplayResult();
            DisplayCollectedItems();

            sellButton.onClick.AddListener(LoadHoboScene);     
            sellAndPlayButton.onClick.AddListener(ReplayTapGame);
            // With no lives left, replaying is disabled, the lost panel replaces the result canvas
            // and CheckNewLevel is not called here.
            sellAndPlayButton.interactable = player.Life != 0;
            if (player.Life == 0)
            {
                lostPanel.SetActive(true);
                resultCanvas.gameObject.SetActive(false);
            }
            else
            {
                CheckNewLevel();
            }
        }

        /// <summary>
        /// Shows the level-up panel when player.Level differs from the level captured in Start.
        /// Otherwise it passes lostGame to CountAchivements and shows the achievements. It is
        /// public so the lost panel's script can call it after setting lostGame.
        /// </summary>
        public void CheckNewLevel()
        {
            if (player.Level != playerLvl)
            {
                levelPanel.SetActive(true);
                resultCanvas.gameObject.SetActive(false);
            }
            else
            {
                countAchivements.lost = lostGame;
                countAchivements.DisplayAchivements();         
            }
        }

        /// <summary>
        /// Save new values into player state
        /// </summary>
        private void SaveProgress()
        {
            //experience
            player.Experience += (long)score;

            //money
            int toAdd = paymentAfterTap;
            // Only money is doubled by the ad bonus, not experience. Example: 44 from bottles plus
            // 26 from cans credits 70, or 140 with the bonus.
            if(player.AdBonusTime > 0)
            {
                toAdd *= 2;
            }
            player.Money += toAdd;
        }

        /// <summary>
        /// Calculate payment for collected bottles
        /// </summary>
        private int CalculateBottlePayment(int objectPrice, int objectCount)
        {
            // The unit price grows by 3% of the base per level and is truncated to int before
            // multiplying. Example: price 10 at level 5 gives (int)11.5 = 11, so 4 bottles pay 44.
            int unitPrice = (int)(objectPrice * (1 + (player.Level * 0.03)));
            return unitPrice * objectCount;
        }

        /// <summary>
        /// Calculate payment for collected cans
        /// </summary>
        private int CalculateCanPayment(int objectPrice, int objectCount)
        {
            // Cans scale by 7% per level. Example: price 10 at level 5 gives (int)13.5 = 13, so 2
            // cans pay 26.
            int unitPrice = (int)(objectPrice * (1 + (player.Level * 0.07)));
            return unitPrice * objectCount;
        }

        /// <summary>
        /// Get single bottle payment
        /// </summary>
        private int GetSingleBottlePrice(int objectPrice)
        {
            // Same truncated unit price as CalculateBottlePayment, doubled while AdBonusTime is
            // positive; times the count it equals what SaveProgress credits for bottles.
            int result = (int)(objectPrice * (1 + (player.Level * 0.03)));
            if (player.AdBonusTime > 0)
            {
                result *= 2;
            }
            return result;
        }
        /// <summary>
        /// Get single can payment
        /// </summary>
        private int GetSingleCanPrice(int objectPrice)
        {
            // Same truncated can price as CalculateCanPayment, doubled under the ad bonus so the
            // shown rate matches the credited one.
            int result = (int)(objectPrice * (1 + (player.Level * 0.07)));
            if (player.AdBonusTime > 0)
            {
                result *= 2;
            }
            return result;
        }

        /// <summary>
        /// Display result
        /// </summary>
        private void DisplayResult()
        {
            bottlesCountText.text = string.Empty + collectedBottlesCount;
            cansCountText.text = string.Empty + collectedCanCount;
            bottlePaimentText.text = "x" + singleBottlePayment;
            canPaymentText.text = "x" + singleCanPayment;

            resultText.text = string.Empty + score;
            levelText.text = $"Lvl {player.Level}";
        }

        private void DisplayCollectedItems()
        {
            // CollectedItemsLabels is indexed alongside CollectedItemsImages, so it needs at least
            // as many entries. Slots past the end of the collected list are hidden, and food
            // beyond the slot count is not shown.
            List<Food> collectedItems = scoreLogicScript.CollectedFoodList;
            for (int i = 0; i < CollectedItemsImages.Count; ++i)
            {
                GameObject itemImage = CollectedItemsImages[i];
                GameObject itemLabel = CollectedItemsLabels[i];
                if (i < collectedItems.Count)
                {
                    itemImage.SetActive(true);
                    itemLabel.SetActive(true);
                    Food food = collectedItems[i];
                    itemImage.GetComponent<Image>().sprite = 
                        Resources.Load<Sprite>($"GeneralSprites/{food.name}");
                    itemLabel.GetComponentInChildren<Text>().text = $"{food.count}";
                }
                else
                {
                    itemImage.SetActive(false);
                    itemLabel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Add collected food to player's collected food list
        /// </summary>
        private void SaveCollectedFood()
        {
            // Merges by name: a matching record's count grows, otherwise a new Food record is
            // added, so no new duplicate names are created. Example: player bread 3 plus collected
            // bread 2 and apple 1 gives bread 5 and a new apple 1.
            List<Food> playersCollectedFood = player.CollectedFood;

            var foodList = scoreLogicScript.CollectedFoodList;
            foreach (var food in foodList)
            {
                Food playerFood = playersCollectedFood.FirstOrDefault(f => food.name == f.name);
                if (playerFood == null)
                {
                    Food newFoodRecord = new Food(food.name)
                    {
                        count = food.count
                    };
                    playersCollectedFood.Add(newFoodRecord);
                }
                else
                {
                    playerFood.count += food.count;
                }
            }
        }

        /// <summary>
        /// Refresh moneyText with player money
        /// </summary>
        private void RefreshMoneyText()
        {
            money = player.Money;
            moneyText.text = string.Empty + money;
        }

        private void LoadHoboScene()
        {
            // Both callbacks are stored on the FinishTapGame behaviour before the "selling"
            // trigger is set; this end action loads HoboScene.
            finishGameBehaviour.SellingEndAction = () =>
            {
                SceneManager.LoadScene("HoboScene");
            };

            finishGameBehaviour.ShowSoldMoney = () => {
                RefreshMoneyText();
            };
            SellAnimation();
        }

        private void ReplayTapGame()
        {
            // Same as LoadHoboScene, except the end action reloads TapScene for another run; its
            // button is disabled when no lives remain.
            finishGameBehaviour.SellingEndAction = () =>
            {
                SceneManager.LoadScene("TapScene");
            };

            finishGameBehaviour.ShowSoldMoney = () => {
                RefreshMoneyText();
            };
            SellAnimation();
        }

        private void SellAnimation()
        {
            animator.SetTrigger("selling");
        }
    }
}
