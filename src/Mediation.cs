/*
 * Wraps two ad sources behind one static instance that other scenes call: Google Mobile Ads for a
 * banner and interstitials, and Unity Ads for video. Start assigns that instance and begins
 * loading the first interstitial, so ShowAd and ShowInterstitial need Start to have run. ShowAd
 * alternates between the two sources, falling back to the other when the preferred one is not
 * ready.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class Mediation : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    public string admobAppId;
    public string admobBannerId;
    public string admobInterstitialId;
    /// <summary>
    /// Cycles 0, 1, 0 and counts ShowAd calls, not ads actually shown.
    /// </summary>
    private int adCounter;
    public static Mediation instance;

    public void Start()
    {
        instance = this;
        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(admobAppId);
        RequestInterstitial();
    }

    public void ShowAd()
    {
        // Counter 0 prefers a Unity ad and counter 1 prefers the interstitial. If neither is
        // ready, nothing shows, but the counter still moves on.
        if (adCounter == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else
            {
                ShowInterstitial();
            }
            adCounter++;
        }
        else if (adCounter == 1)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                // An interstitial object is shown once, so a new one is requested right away for
                // the next call.
                RequestInterstitial();
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            adCounter = 0;
        }
    }

    public void RequestBanner()
    {
        bannerView = new BannerView(admobBannerId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Show();
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(admobInterstitialId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void DestroyBanner()
    {
        bannerView.Destroy();
    }

    public void ShowUnity()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public void ShowUnityRewarded(string zone = "rewardedVideo")
    {
        ShowOptions options = new ShowOptions();
        // Results go to AdCallbackHandler, which only logs them; no reward is granted there.
        options.resultCallback = AdCallbackHandler;
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }

    void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                break;

            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;

            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }
}
