/*
 * Adds bonus time when the take button is clicked, then hides this dialog.
 */
using GeneralScripts;
using UnityEngine;
using UnityEngine.UI;

public class BonusController : MonoBehaviour
{
    public Button takeButton;

    private int bonusValue;

    private void Start()
    {
        takeButton.onClick.AddListener(TakeReward);
    }

    private void TakeReward()
    {
        // GameControlScript lowers this by one each second, so 600 lasts ten minutes.
        GameControlScript.Instance.Player.AdBonusTime += 600;
        CloseDialog();
    }

    private void CloseDialog()
    {
        gameObject.SetActive(false);
    }
}
