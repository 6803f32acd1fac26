/*
 * Shows one tool's card in the tool scene and sells upgrades and regeneration skips for it.
 * DisplayTool must be called for each tool: it rebinds both buttons, picks the IToolLogic that
 * matches the tool name and fills the text fields. The remaining regeneration time comes from
 * leftTime, which this class never assigns, and it sets the buy-time price. A purchase deducts the
 * player's money, then asks ToolControlScript to refresh the money text and redraw the tools.
 */
using GeneralScripts;
using GeneralScripts.Model;
using ToolScene.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ToolScene
{
    public class ToolAvailableState : MonoBehaviour, IDisplayTool
    {
        public Text toolLevelText;
        public Text timeLeftText;
        public Text buyTimePriceText;
        public Text upgradePriceText;
        public TextMeshProUGUI description;

        public GameObject buyTimeImage;
        public GameObject buyTimeMoneyImage;
        public GameObject clockImage;
        public GameObject toolIcon;

        public float leftTime;
        string isSelected;

        public Button buyTimeSelected;
        public Button buyLevelSelected;

        Tool currentTool;
        int buyTimePrice;
        GameObject toolSceneController;
        ToolControlScript controlScript;
        IToolLogic toolLogic;

        // Use this for initialization
        void Start()
        {
            toolSceneController = GameObject.FindGameObjectWithTag("toolSceneController");
            controlScript = toolSceneController.GetComponent<ToolControlScript>();
        }

        public void DisplayTool(Tool tool)
        {
            currentTool = tool;
            toolIcon.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(string.Format("GeneralSprites/{0}", currentTool.Name));

            // Listeners are cleared first so that reusing the panel for another tool does not
            // stack handlers and fire several purchases per click.
            buyTimeSelected.onClick.RemoveAllListeners();
            buyLevelSelected.onClick.RemoveAllListeners();

            buyTimeSelected.onClick.AddListener(BuyTime);
            buyLevelSelected.onClick.AddListener(UpgradeTool);
            // This must come before SetUpTextFields, because the description reads toolLogic.
            SetUpToolLogic();
            SetUpTextFields();
        }

        public void SetUpTextFields()
        {
            toolLevelText.text = string.Format("{0}", currentTool.Level);
            upgradePriceText.text = string.Format("{0}", currentTool.UpgradePrice);
            description.text = SetUpDescription();
            if (leftTime > 0)
            {
                int leftMinutes = GetLeftMinutes(leftTime);
                int leftSeconds = GetLeftSeconds(leftTime);
                // For example, a leftTime of 125.7 gives 2 minutes and 5 seconds, shown as 2:05.
                timeLeftText.text = string.Empty + leftMinutes + ":" + leftSeconds.ToString("00");
                buyTimePrice = CalculateBuyTimePrice(leftMinutes, leftSeconds);
                buyTimePriceText.text = string.Format("{0}", buyTimePrice);
            }
            else
            {
                timeLeftText.text = "0:00";
                buyTimePriceText.text = "0";
            }
        }

        public void SetVisibilityForBuyTime(bool flag)
        {
            clockImage.SetActive(flag);
            timeLeftText.gameObject.SetActive(flag);
            buyTimeSelected.gameObject.SetActive(flag);
            buyTimePriceText.gameObject.SetActive(flag);
            buyTimeMoneyImage.SetActive(flag);
            buyTimeImage.SetActive(flag);
            // The description shares space with the buy-time widgets and is shown only when they
            // are hidden.
            description.gameObject.SetActive(!flag);
        }

        public void SetInteractableButtons(int money)
        {
            // This uses the price from the last SetUpTextFields call.
            buyTimeSelected.interactable = money >= this.buyTimePrice;
            buyLevelSelected.interactable = money >= currentTool.UpgradePrice;
        }

        void UpgradeTool()
        {
            int oldMoney = GameControlScript.Instance.Player.Money;
            Debug.Log("upradeTool");
            // A click with too little money does nothing.
            if (oldMoney >= currentTool.UpgradePrice)
            {
                GameControlScript.Instance.Player.Money -= currentTool.UpgradePrice;
                currentTool.Level++;
                controlScript.RefreshMoneytext();
                controlScript.DisplayTools();
            }
        }

        void BuyTime()
        {
            int oldMoney = GameControlScript.Instance.Player.Money;
            if (oldMoney >= buyTimePrice)
            {
                // A regeneration time of zero marks the tool as ready, and ToolPanelInTapScene
                // only offers tools whose regenerationTime is 0.
                currentTool.regenerationTime = 0;
                GameControlScript.Instance.Player.Money -= buyTimePrice;
                controlScript.RefreshMoneytext();
                controlScript.DisplayTools();
            }
        }

        /// <summary>
        /// Charges 25 per whole minute, 15 per completed half minute of the remaining seconds and 5
        /// per tool level; for example, 2:05 at level 3 costs 50 + 0 + 15 = 65.
        /// </summary>
        public int CalculateBuyTimePrice(int minutes, int seconds)
        {
            int result = minutes * 25 +
                (seconds / 30) * 15 +
                currentTool.Level * 5;
            return result;
        }

        int GetLeftMinutes(float leftTime)
        {
            return Mathf.FloorToInt(leftTime / 60F);
        }

        int GetLeftSeconds(float leftTime)
        {
            // This gives the seconds within the minute, from 0 to 59.
            return Mathf.FloorToInt(leftTime % 60F);
        }

        string SetUpDescription()
        {
            string result = null;
            // Lifetime grows linearly with level; for example, spray at level 2 gives 8 + 1*2 = 10
            // seconds.
            var lifeTime = toolLogic.BaseLifeTime + toolLogic.LifeIncrease * currentTool.Level;
            var lifeTimeIncrease = toolLogic.LifeIncrease;
            switch (currentTool.Name)
            {
                // The color tag is TextMeshPro rich text for the description field, and a name
                // without a case leaves the description null.
                case "coffee": result = string.Format("Slows item drop for {0} seconds <color=\"green\"> (+{1})", lifeTime, lifeTimeIncrease); break;
                case "board": result = string.Format("Create blockage for elements for {0} seconds <color=\"green\"> (+{1})", lifeTime, lifeTimeIncrease); break;
                case "spray": result = string.Format("Clears the air from trash for {0} seconds  <color=\"green\">(+{1})", lifeTime, lifeTimeIncrease); break;
            }
            return result;
        }

        void SetUpToolLogic()
        {
            // These names match the SetUpDescription cases, and any other name leaves toolLogic as
            // it was.
            switch (currentTool.Name)
            {
                case "coffee": toolLogic = new CoffeLogic(); break;
                case "board": toolLogic = new BoardLogic(); break;
                case "spray": toolLogic = new SprayLogic(); break;
            }
        }
    }
}
