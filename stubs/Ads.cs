// Stand-ins for the AdMob and Unity Ads SDKs, with only the members Mediation calls: they reach
// no network, Unity Ads is always ready, and each ad shown is printed.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        Top
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize size, AdPosition position) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request)
        {
        }
        public void Show() => Console.WriteLine("AdMob banner shown: " + adUnitId);
        public void Destroy() => Console.WriteLine("AdMob banner destroyed: " + adUnitId);
    }

    /// <summary>
    /// Loaded by LoadAd and used up by Show.
    /// </summary>
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
            {
                Console.WriteLine("AdMob interstitial shown: " + adUnitId);
            }
            loaded = false;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;
        public static void Show() => Console.WriteLine("Unity ad shown");

        /// <summary>
        /// The ad is watched to its end.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity ad shown: " + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
