/*
 * Wraps the Google Mobile Ads calls for one banner, one interstitial and the SDK's shared rewarded
 * video. Each Request method builds its ad and starts loading it with an empty request, replacing
 * any earlier banner or interstitial. ShowInterstitial shows nothing and answers false until an
 * interstitial has been requested and reports loaded. The banner's Show and Hide use bannerView,
 * so RequestBanner must run first.
 */
using System;
using GoogleMobileAds.Api;

[Serializable]
public class AdMob
{
    public BannerView bannerView;
    public RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
    private InterstitialAd interstitial;

    public void RequestBanner(string adUnitId, AdSize adSize, AdPosition adPosition)
    {
        bannerView = new BannerView(adUnitId, adSize, adPosition);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void RequestInterstitial(string adUnitId)
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void RequestRewardBasedVideo(string adUnitId)
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }

    public bool ShowInterstitial()
    {
        if (interstitial == null || !interstitial.IsLoaded())
            return false;
        interstitial.Show();
        return true;
    }

    public void ShowAdmobBanner()
    {
        bannerView.Show();
    }

    public void HideAdmobBanner()
    {
        bannerView.Hide();
    }
}
