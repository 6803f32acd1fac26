/*
 * Sets up rewarded video ads. Start initializes the Mobile Ads SDK, publishes this object as
 * Instance, takes the shared rewarded-video object, attaches its handlers and requests the first
 * ad. Each time an ad closes, the next one is requested. Earning a reward activates the assigned
 * bonus object. Load failures and ad openings are only logged. Other code reaches the ad object
 * through the IGoogleAds interface.
 */
using GeneralScripts.Common;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralScripts
{
    public class GoogleAdsScript : MonoBehaviour, IGoogleAds
    {
        public static IGoogleAds Instance;

        /// <summary>
        /// Exposes the same shared ad object through IGoogleAds, so callers can check it and show
        /// it.
        /// </summary>
        public RewardBasedVideoAd RewardedAd => rewardBasedVideo;
        private RewardBasedVideoAd rewardBasedVideo;

        /// <summary>
        /// Object activated when a reward is earned; it is assigned in the inspector.
        /// </summary>
        public GameObject bonusController;

        public void Start()
        {
            string appId = "YOUR_ADMOB_APP_ID";

            // Initialize the Google Mobile Ads SDK.
            MobileAds.Initialize(appId);

            Instance = this;
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            // RewardBasedVideoAd.Instance is a shared singleton that outlives the scene, so these
            // handlers are detached again in OnDestroy.
            rewardBasedVideo.OnAdClosed += HandleOnAdClosed;
            rewardBasedVideo.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleOnAdOpened;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;

            RequestAds();
        }

        private void OnDestroy()
        {
            // Start may not have run, which leaves the field null and means no handlers were
            // attached.
            if (rewardBasedVideo == null)
                return;
            rewardBasedVideo.OnAdClosed -= HandleOnAdClosed;
            rewardBasedVideo.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
            rewardBasedVideo.OnAdOpening -= HandleOnAdOpened;
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        }

        private void RequestAds()
        {
            string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";

            // A default request, with no targeting options set.
            var request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, adUnitId);
        }

        public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            print("HandleFailedToReceiveAd event received with message: " + args.Message);
        }


        public void HandleOnAdOpened(object sender, System.EventArgs args)
        {
            print("HandleAdOpened event received");
        }

        public void HandleOnAdClosed(object sender, System.EventArgs args)
        {
            print("HandleAdClosed event received");
            // A rewarded video plays once per load, so a new load keeps an ad ready for the next
            // showing.
            RequestAds();
        }

        public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
        {
            print("HandleAdLeavingApplication event received");
        }

        public void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
            // The reward itself is not applied here; this only activates the assigned object.
            bonusController.SetActive(true);
        }
    }
}
