/*
 * Drives one upgrade panel per passive category, plus a controller that shows the player's money.
 * Each PassivePanelController picks an IPassiveLogic from its passive string, and DisplayItem
 * redraws level, cost, bonus, progress and the current and next item sprites from that logic. An
 * upgrade goes through the logic and then refreshes the money text through the PassivesController
 * on the object tagged sceneController. Getting the next item marks it Acquired and shows a
 * dialog. A coroutine rechecks affordability every half second, so the upgrade button follows
 * money earned elsewhere.
 */
using GeneralScripts;
using GeneralScripts.Logic;
using GeneralScripts.Model;
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PassivesSceneScripts
{
    public class PassivePanelController : MonoBehaviour
    {
        /// <summary>
        /// SetupPassiveLogic recognises "Cloth", "Shelter" and "Container"; any other value leaves
        /// currentPassive unset.
        /// </summary>
        public string passive;
        public Text levelText;
        public TextMeshProUGUI bonusText;
        public Text bonusIncreaseText;
        public Text costText;
        public Text betterLevelRequired;
        public GameObject lastItemInformation;
        public GameObject frame;
        public GameObject barFrame;
        public Button upgradeButton;
        public Button getButton;
        public Slider progressSlider;
        public Image currentImage;
        public Image nextImage;

        /// <summary>
        /// The suffix appended to both bonus texts, chosen per category in SetupPassiveLogic.
        /// </summary>
        private string unit;
        private GameObject sceneController;
        private PassivesController passivesControlScript;
        private IPassiveLogic currentPassive;

        /// <summary>
        /// The last item of the category's list; when it is also the next item, lastItemInformation
        /// is shown.
        /// </summary>
        public ItemStats lastElement;

        // Use this for initialization
        void Start()
        {
            sceneController = GameObject.FindGameObjectWithTag("sceneController");
            passivesControlScript = sceneController.GetComponent<PassivesController>();
            // The logic must exist before the coroutine's first check, which runs at once inside
            // StartCoroutine, and before DisplayItem.
            SetupPassiveLogic();
            upgradeButton.onClick.AddListener(UpgradeItem);
            getButton.onClick.AddListener(GetNextItem);
            StartCoroutine(MoneyCheck());
            DisplayItem();
        }

        /// <summary>
        /// Displays acquired item
        /// </summary>
        private void DisplayItem()
        {
            PlayerState player = GameControlScript.Instance.Player;
            // The get button needs a next item that is not yet acquired, progress of at least 1,
            // and a player level that meets the requirement. The level-required text covers the
            // case where the level is too low, and the frame mirrors the get button.
            getButton.gameObject.SetActive(currentPassive.Next != null && !currentPassive.Next.Acquired && currentPassive.Progress >= 1 && currentPassive.Next.RequiredHoboLevel <= player.Level);
            betterLevelRequired.gameObject.SetActive(currentPassive.Next != null && !currentPassive.Next.Acquired && currentPassive.Next.RequiredHoboLevel > player.Level);
            frame.SetActive(getButton.gameObject.activeSelf);
            betterLevelRequired.GetComponent<Text>().text = string.Format("{0} Tramp level required", currentPassive.Next.RequiredHoboLevel);
            levelText.text = "Lvl " + currentPassive.Level;
            // Both the displayed cost and CheckPrice use the cost of Level+1, the next upgrade.
            costText.text = currentPassive.GetUpgradeCost(currentPassive.Level+1).ToString();
            progressSlider.value = currentPassive.Progress;
            // The panel shows either the progress bar with its frame or the get button, never
            // both.
            progressSlider.gameObject.SetActive(!getButton.gameObject.activeSelf);
            barFrame.SetActive(!getButton.gameObject.activeSelf);
            bonusText.text = string.Format("<size=65%>current: <size=100%>{0} {1}", currentPassive.BonusDisplay, unit);
            bonusIncreaseText.text = string.Format("+ {0} {1}", currentPassive.BonusIncreaseDisplay, unit);
            currentImage.sprite = Resources.Load<Sprite>(string.Format("GeneralSprites/Passives/{0}_framed", currentPassive.Current.Name));
            // Below the required level the next item stays behind the unknown sprite, and
            // lastItemInformation is left as it was.
            if (currentPassive.Next.RequiredHoboLevel <= player.Level)
            {
                nextImage.sprite = Resources.Load<Sprite>(string.Format("GeneralSprites/Passives/{0}_packed", currentPassive.Next.Name));
                lastItemInformation.SetActive(currentPassive.Next == lastElement);
            } else
            {
                nextImage.sprite = Resources.Load<Sprite>("GeneralSprites/Passives/unknown");
            }
            // This is set here as well as in MoneyCheck, so the button reflects a purchase at once
            // instead of up to half a second later.
            upgradeButton.interactable = CheckPrice(player);
        }

        /// <summary>
        /// Checks if the price for upgrading the item allows for it
        /// </summary>
        /// <param name="player">player object</param>
        private bool CheckPrice(PlayerState player)
        {
            // An upgrade is affordable when money equals the cost exactly or exceeds it.
            int moneyValue = currentPassive.GetUpgradeCost(currentPassive.Level+1);
            if (moneyValue <= player.Money)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks player money history
        /// </summary>
        IEnumerator MoneyCheck()
        {
            // The loop has no exit; Unity ends it when the GameObject is deactivated or destroyed.
            while (true)
            {
                PlayerState player = GameControlScript.Instance.Player;
                upgradeButton.interactable = CheckPrice(player);
                yield return new WaitForSeconds(.5f);
            }
        }

        /// <summary>
        /// Gets next item from the list
        /// </summary>
        private void GetNextItem()
        {
            // The item is marked before the redraw, so DisplayItem hides the get button.
            currentPassive.Next.Acquired = true;
            DisplayItem();
            if (passive == "Cloth")
            {
                // This sets the static flag that StatsSceneController reads to mark the newest
                // outfit; SlotSetup.SelectCloth clears it again.
                HoboDialogController.outfitUnlocked = true;
                HoboDialog.Instance.ShowDialog("Yeah! New outfit available!", 3);
            } else
            {
                HoboDialog.Instance.ShowDialog("Great! Check out new item on main screen", 4);
            }
        }

        /// <summary>
        /// Upgrades passive item
        /// </summary>
        private void UpgradeItem()
        {
            // The logic applies the upgrade first, so the money text and panel redraw from the
            // updated player state.
            currentPassive.UpgradeItem();
            passivesControlScript.RefreshMoneyText();
            DisplayItem();
        }

        /// <summary>
        /// Helper method for setting proper logic for passives
        /// </summary>
        private void SetupPassiveLogic()
        {
            // Each case pairs a logic class with a unit string and the last entry of the matching
            // player list.
            switch (passive)
            {
                case "Cloth":
                    currentPassive = new ClothesLogic();
                    unit = "s";
                    lastElement = GameControlScript.Instance.Player.Clothes.Last();
                    break;
                case "Shelter":
                    currentPassive = new SheltersLogic();
                    unit = "/s";
                    lastElement = GameControlScript.Instance.Player.Shelters.Last();
                    break;
                case "Container":
                    currentPassive = new ContainersLogic();
                    unit = "lvl";
                    lastElement = GameControlScript.Instance.Player.Containers.Last();
                    break;
            }
        }
    }

    /// <summary>
    /// This must sit on the object tagged sceneController, where each panel looks it up in Start.
    /// </summary>
    public class PassivesController : MonoBehaviour
    {
        public Text moneyText;

        // Use this for initialization
        void Start()
        {
            RefreshMoneyText();
        }

        /// <summary>
        /// Refreshes money value display
        /// </summary>
        public void RefreshMoneyText()
        {
            moneyText.text = string.Format("{0}", GameControlScript.Instance.Player.Money);
        }
    }
}
