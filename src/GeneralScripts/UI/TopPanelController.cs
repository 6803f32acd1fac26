/*
 * Shows the player's money in a text field on start. RefreshMoneyText re-reads the current player
 * each time, so calling it again shows the latest value.
 */
using UnityEngine;
using UnityEngine.UI;
using GeneralScripts.Model;

namespace GeneralScripts.UI
{
    public class TopPanelController : MonoBehaviour
    {
        public Text hoboMoneyText;

        void Start()
        {
            RefreshMoneyText();
        }

        public void RefreshMoneyText()
        {
            PlayerState player = GameControlScript.Instance.Player;
            hoboMoneyText.text = player.Money.ToString();
        }
    }
}
