// Stand-in platform client of the ad SDK. There is no ad network here: a load succeeds when the ad
// unit id is set and fails otherwise, showing prints a line, and an interstitial is opened and then
// closed, since nobody is there to close it. Events come on a later frame, through AdEventQueue.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private readonly IAdListener listener;
        private string adUnitId;
        private bool loaded;

        public AdClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                AdEventQueue.Enqueue(() => listener.FireAdFailedToLoad("No ad unit id is set."));
                return;
            }
            AdEventQueue.Enqueue(() =>
            {
                loaded = true;
                listener.FireAdLoaded();
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowBannerView()
        {
            Debug.Log("Banner shown");
        }

        public void HideBannerView()
        {
            Debug.Log("Banner hidden");
        }

        public void ShowInterstitial()
        {
            Debug.Log("Interstitial shown");
            AdEventQueue.Enqueue(listener.FireAdOpened);
            AdEventQueue.Enqueue(listener.FireAdClosed);
        }

        public void DestroyBannerView()
        {
            loaded = false;
        }

        public void DestroyInterstitial()
        {
            loaded = false;
        }
    }
}
