// Stand-in of the ad SDK's BannerView: it hands each call to the platform client, here the
// stand-in AdClient, which raises the events on a later frame.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class BannerView : AdEventSource
    {
        private readonly IGoogleMobileAdsBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new AdClient(this);
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public void Show()
        {
            client.ShowBannerView();
        }

        public void Hide()
        {
            client.HideBannerView();
        }

        public void Destroy()
        {
            client.DestroyBannerView();
        }
    }
}
