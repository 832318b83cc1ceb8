// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), only what AdMob calls: no ad is
// really shown. An ad loads when its unit id is not empty; Show prints and uses the ad up.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        /// <summary>
        /// Sizes carry only a label here, where the real AdSize has a width and a height.
        /// </summary>
        public static readonly AdSize Banner = new AdSize("320x50");
        public static readonly AdSize IABBanner = new AdSize("468x60");
        public static readonly AdSize Leaderboard = new AdSize("728x90");
        public static readonly AdSize MediumRectangle = new AdSize("300x250");
        public static readonly AdSize SmartBanner = new AdSize("full width");
        private readonly string size;

        private AdSize(string size)
        {
            this.size = size;
        }

        public override string ToString() => size;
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
        private readonly string adUnitId;
        private readonly AdSize adSize;
        private readonly AdPosition position;
        private bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading finishes at once and depends only on a non-empty unit id, where the real SDK
            // loads over the network in the background.
            loaded = !string.IsNullOrEmpty(adUnitId);
            Debug.Log("AdMob banner " + (loaded ? "loaded: " + adSize + " at " + position : "failed to load: no unit id"));
        }

        public void Show() => Debug.Log(loaded ? "AdMob banner shown" : "AdMob banner not loaded");
        public void Hide() => Debug.Log("AdMob banner hidden");
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => loaded = !string.IsNullOrEmpty(adUnitId);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
                Debug.Log("AdMob interstitial shown");
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        private bool loaded;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = !string.IsNullOrEmpty(adUnitId);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
                Debug.Log("AdMob rewarded video shown");
            loaded = false;
        }
    }
}
