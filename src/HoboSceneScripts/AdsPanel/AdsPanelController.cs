/*
 * Ad bonus panel that, while enabled, polls the player every tenth of a second to show the
 * remaining double-sell time. Its dialog buttons either close the dialog or play a loaded rewarded
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GeneralScripts;

namespace HoboSceneScripts.AdsPanel
{
  public class AdsPanelController : MonoBehaviour
  {
    public GameObject dialog;
    public Button adsButton;
    public Button cancelButton;
    public Button acceptButton;

    public Text currentBonusText;

    void Start()
    {
      cancelButton.onClick.AddListener(CancelAction);
      acceptButton.onClick.AddListener(AcceptAction);
    }

    /// <summary>
    /// Unity stops an object's coroutines when it is disabled, so each enable starts a fresh
    /// polling loop.
    /// </summary>
    private void OnEnable()
    {
      StartCoroutine(Display());
    }

    public void DisplayAdDialog()
    {
      Debug.Log("Showing ad dialog");
      dialog.SetActive(true);
    }

    IEnumerator Display()
    {
      while(true)
      {
        // The null checks let the loop run before GameControlScript or its player exists; the text
        // is then left unchanged.
        var player = GameControlScript.Instance == null ? null : GameControlScript.Instance.Player;

        if(player != null)
        {
          // Times under one second clear the text.
          if (player.AdBonusTime >= 1)
          {
            currentBonusText.text = string.Format("Sell x2\n{0}", GetTimeText(player.AdBonusTime));
          }
          else
          {
            currentBonusText.text = string.Empty;
          }
        }

        yield return new WaitForSeconds(0.1f);
      }
    }

    private void CancelAction()
    {
      dialog.SetActive(false);
    }

    private void AcceptAction()
    {
      Debug.Log("Dialog accepted");

      // When no ad is loaded nothing happens: the dialog stays open and the ads button stays
      // enabled.
      if (GoogleAdsScript.Instance.RewardedAd.IsLoaded())
      {
        GoogleAdsScript.Instance.RewardedAd.Show();
        adsButton.interactable = false;
        dialog.SetActive(false);
      }
    }

    private string GetTimeText(float time)
    {
      // For example, 3725 gives 01:02:05, and 125, being under an hour, gives 02:05.
      float hours = Mathf.Floor(time / 3600);

      string minutes = Mathf.Floor((time - hours * 3600) / 60).ToString("00");
      float seconds = Mathf.Floor(time % 60);
      string secondsText = seconds.ToString("00");

      if (hours <= 0)
      {
        return string.Format("{0}:{1}", minutes, secondsText);
      }

      return string.Format("{0}:{1}:{2}", hours.ToString("00"), minutes, secondsText);
    }
  }
}
