using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Globalization;

/// <summary>
/// Keeps one live instance: a later copy destroys its own GameObject, so calls through instance
/// reach the first one.
/// </summary>
public class Admob : MonoBehaviour
{

    BannerView bannerView;

    // declare the interstitial:
    private InterstitialAd interstitial;

    public string bannerAdID = string.Empty;
    public string interstitialAdID = string.Empty;

    public static Admob instance = null;

    private void Awake()
    {
        if(instance != null && instance != this) {
            Destroy(this.gameObject);
        } else {
            instance = this;
            // The banner is only requested once the local date is after this fixed date; the
            // interstitial is requested either way.
            DateTime test = DateTime.ParseExact("29/05/2020", "dd/MM/yyyy", CultureInfo.InvariantCulture);
            DateTime current = DateTime.Now;

            // Compares dates only, so the banner starts the day after the fixed date, not on it.
            if( test.Date < current.Date) {
                //we are good to go commercial mode enabled
                RequestBanner();
            }

            RequestInterstitial();
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    private void RequestBanner()
    {
        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(bannerAdID, AdSize.SmartBanner, AdPosition.Top);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.AdLoaded += BannerViewAdLoaded;
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(interstitialAdID);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.AdClosed += InterstitialAdClosed;
        interstitial.AdOpened += InterstitialAdOpen;
        interstitial.AdFailedToLoad += InterstitialAdLoadFailed;
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Falls back to Unity Ads when the AdMob interstitial is not loaded; if neither is ready,
    /// nothing shows this time and a fresh AdMob load is started.
    /// </summary>
    public void ShowInterstitial()
    {
        if (this.interstitial != null)
        {
            if (interstitial.IsLoaded())
                this.interstitial.Show();
            else
            { 
                //we could not load from admob, use unity ads instead
                if(UnityEngine.Advertisements.Advertisement.IsReady())
                    UnityEngine.Advertisements.Advertisement.Show();
                else
                {
                    // Destroys the old ad before requesting a new one so handlers are not left on
                    // a stale object.
                    this.interstitial.Destroy();
                    RequestInterstitial();
                }

            }
        } else
        {
            // Reached only if no interstitial was ever requested, such as before Awake ran.
            if (UnityEngine.Advertisements.Advertisement.IsReady())
                UnityEngine.Advertisements.Advertisement.Show();
        }
    }

    /// <summary>
    /// Does nothing when the banner was never requested, such as before the fixed date.
    /// </summary>
    public void ShowBanner()
    {
        if (bannerView != null)
            bannerView.Show();
    }

    public void HideBanner()
    {
        if (bannerView != null)
            bannerView.Hide();
    }

    /// <summary>
    /// An interstitial shows only once, so a new one is loaded after each close.
    /// </summary>
    public void InterstitialAdClosed(object sender, EventArgs args)
    {
        print("InterstitialAdClosed event received.");
        interstitial.Destroy();
        RequestInterstitial();
    }

    public void InterstitialAdOpen(object sender, EventArgs args)
    {
        print("InterstitialAdOpen event received.");
    }

    public void InterstitialAdLoadFailed(object sender, AdFailedToLoadEventArgs args)
    {
        print("InterstitialAdLoadFailed event received." + args.Message);
    }

    /// <summary>
    /// Hides a banner that finishes loading while the main menu page is active.
    /// </summary>
    private void BannerViewAdLoaded(object sender, System.EventArgs args)
    {
        if (UIController.instance.dCanvas["MainMenuPage"].activeInHierarchy && bannerView != null)
            bannerView.Hide();
    }
}
