// Stand-in for the IronSource SDK: no ad is really shown. Once initialised with an app key, an
// interstitial loads on request and a rewarded video is available; showing one raises the SDK's
// events and uses it up.
using System;
using System.Linq;
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();
    private string appKey;
    private bool interstitialReady;
    private bool rewardedVideoReady;

    public void init(string appKey, params string[] adUnits)
    {
        this.appKey = appKey;
        // The rewarded video is available as soon as init runs, and no availability event is
        // raised; the real SDK loads it in the background and reports through
        // onRewardedVideoAvailabilityChangedEvent.
        rewardedVideoReady = !string.IsNullOrEmpty(appKey) && adUnits.Contains(IronSourceAdUnits.REWARDED_VIDEO);
        Debug.Log("IronSource initialised: " + appKey + " for " + string.Join(", ", adUnits));
    }

    public void loadInterstitial()
    {
        interstitialReady = !string.IsNullOrEmpty(appKey);
        // The ready or failed event is raised inside this call, where the real SDK loads
        // asynchronously and raises it later.
        if (interstitialReady)
            IronSourceEvents.onInterstitialAdReadyEvent?.Invoke();
        else
            IronSourceEvents.onInterstitialAdLoadFailedEvent?.Invoke(new IronSourceError(508, "not initialised with an app key"));
    }

    public bool isInterstitialReady() => interstitialReady;

    public void showInterstitial()
    {
        if (!interstitialReady)
        {
            IronSourceEvents.onInterstitialAdShowFailedEvent?.Invoke(new IronSourceError(509, "no interstitial loaded"));
            return;
        }
        interstitialReady = false;
        // Opened, succeeded and closed fire back to back inside the call; with the real SDK,
        // closed comes only once the user dismisses the ad.
        IronSourceEvents.onInterstitialAdOpenedEvent?.Invoke();
        IronSourceEvents.onInterstitialAdShowSucceededEvent?.Invoke();
        IronSourceEvents.onInterstitialAdClosedEvent?.Invoke();
    }

    public bool isRewardedVideoAvailable() => rewardedVideoReady;

    public void showRewardedVideo()
    {
        if (!rewardedVideoReady)
        {
            IronSourceEvents.onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError(509, "no rewarded video available"));
            return;
        }
        rewardedVideoReady = false;
        IronSourceEvents.onRewardedVideoAdOpenedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdStartedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdEndedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement("Reward", 1));
        IronSourceEvents.onRewardedVideoAdClosedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent?.Invoke(false);
    }

    public void onApplicationPause(bool isPaused) => Debug.Log("IronSource: application " + (isPaused ? "paused" : "resumed"));
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedVideo";
    public const string INTERSTITIAL = "interstitial";
    public const string OFFERWALL = "offerwall";
    public const string BANNER = "banner";
}

public static class IronSourceEvents
{
    public static Action onInterstitialAdReadyEvent;
    public static Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static Action onInterstitialAdShowSucceededEvent;
    public static Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static Action onInterstitialAdClickedEvent;
    public static Action onInterstitialAdOpenedEvent;
    public static Action onInterstitialAdClosedEvent;
    public static Action onRewardedVideoAdOpenedEvent;
    public static Action onRewardedVideoAdClosedEvent;
    public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static Action onRewardedVideoAdStartedEvent;
    public static Action onRewardedVideoAdEndedEvent;
    public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static Action<IronSourcePlacement> onRewardedVideoAdClickedEvent;
}

public class IronSourceError
{
    private readonly int code;
    private readonly string description;

    public IronSourceError(int code, string description)
    {
        this.code = code;
        this.description = description;
    }

    public int getCode() => code;
    public string getDescription() => description;
}

public class IronSourcePlacement
{
    private readonly string rewardName;
    private readonly int rewardAmount;

    public IronSourcePlacement(string rewardName, int rewardAmount)
    {
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public string getRewardName() => rewardName;
    public int getRewardAmount() => rewardAmount;
}
