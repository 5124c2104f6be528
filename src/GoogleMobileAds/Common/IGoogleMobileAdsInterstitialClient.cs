using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of an interstitial: create it once per ad unit, load it, and show only after
    /// IsLoaded returns true; destroy releases it.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Create an interstitial ad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Load an ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns whether an ad has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Show the ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
