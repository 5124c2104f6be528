// Stand-in part of the ad SDK: the events of an ad, raised by its platform client through
// IAdListener.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public class AdEventSource : IAdListener
    {
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosed;

        void IAdListener.FireAdLoaded()
        {
            if (AdLoaded != null)
            {
                AdLoaded(this, EventArgs.Empty);
            }
        }

        void IAdListener.FireAdFailedToLoad(string message)
        {
            if (AdFailedToLoad != null)
            {
                AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message });
            }
        }

        void IAdListener.FireAdOpened()
        {
            if (AdOpened != null)
            {
                AdOpened(this, EventArgs.Empty);
            }
        }

        void IAdListener.FireAdClosing()
        {
        }

        void IAdListener.FireAdClosed()
        {
            if (AdClosed != null)
            {
                AdClosed(this, EventArgs.Empty);
            }
        }

        void IAdListener.FireAdLeftApplication()
        {
        }
    }
}
