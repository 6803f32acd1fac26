using GoogleMobileAds.Api;

namespace GeneralScripts.Common
{
    /// <summary>
    /// Gives access to the rewarded video the ad dialog shows.
    /// </summary>
    public interface IGoogleAds
    {
        RewardBasedVideoAd RewardedAd { get; }
    }
}
