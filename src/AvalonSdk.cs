/*
 * Puts several ad networks behind one component that stays across scenes. On its first run it
 * copies the Google Play ids from the inspector into working fields, starts IronSource, creates
 * the cross-promo prefab and requests the AdMob banner. It then initializes every network named in
 * the configured sequences and subscribes logging handlers to IronSource events. Callers show ads
 * through ShowSequence. It picks the next network of a sequence in round-robin order through
 * AdSequence.Count and tries the sequence's failover network when that network had nothing ready.
 * Each Show method returns false only when its network had no ad loaded.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using GoogleMobileAds.Api;
using StartApp;
using UnityEngine.Analytics;
using System;
using UnityEngine.Advertisements;

/// <summary>
/// Selects the network for one sequence slot. EMPTY shows nothing but counts as shown.
/// initAdNetwork has no case for the IronSource values, because initialize starts IronSource for
/// all its ad units at once.
/// </summary>
[Serializable]
public enum AdNetwork
{
    EMPTY,
    ADMOBINTERSTITIAL,
    ADMOBREWARDEDVIDEO,
    AVALONINTERSTITIAL,
    UNITYADS,
    APPLOVIN,
    IRONSOURCEINTERSTITIAL,
    IRONSOURCEREWARDEDVIDEO
}

/// <summary>
/// One rotation of networks plus the network to fall back on. Instances are edited in the inspector
/// and advanced by ShowSequence.
/// </summary>
[Serializable]
public class AdSequence
{
    public AdNetwork[] adSequence;
    public AdNetwork failOver;
    /// <summary>
    /// Index of the slot last returned by Count, starting at 0.
    /// </summary>
    private int _count;
    /// <summary>
    /// Cleared either by the first Count read or, when skipFirst is set, by ShowSequence, which
    /// then shows nothing on that call.
    /// </summary>
    public bool IsFirst = true;
    public bool skipFirst;

    /// <summary>
    /// Without skipFirst, the first read returns 0 and later reads add one and wrap. With length 3
    /// the reads give 0, 1, 2, 0. With skipFirst, ShowSequence clears IsFirst before the first
    /// read, so reads give 1, 2, 0, 1.
    /// </summary>
    public int Count
    {
        get
        {
            if (IsFirst && !skipFirst)
            {
                IsFirst = false;
                return _count;
            }
            // Wraps with modulo, so an empty adSequence makes this throw DivideByZeroException.
            _count = (_count + 1) % adSequence.Length;
            return _count;
        }
        // Stores the value as given. The next read past the first adds one to it before wrapping.
        set { _count = value; }
    }
}

public class AvalonSdk : MonoBehaviour
{
    [Header("AvalonSDK Version 1.0.4")]

    [Header("1st Sep 2018, Google Mobile Ads V3.8.0, EU-GDPR, Start App")]
    [SerializeField] [Space(5)] private string ProductName;
    [SerializeField] private string BundleID;
    /// <summary>
    /// Indexed by ShowSequence's sequenceId. Every network listed here, failOver included, is
    /// initialized in initialize.
    /// </summary>
    public AdSequence[] adSequences;

    public AdPosition admobBannerPosition;

    /// <summary>
    /// Guards initialize, which Awake and every read of Instance both call.
    /// </summary>
    private bool initialized;

    [Header("StartApp Banner")] private StartAppWrapper.BannerType StartAppBannerType; 
private StartAppWrapper.BannerPosition StartAppBannerPosition;


    [Header("Admob Banner")]
    public BannerSize admobBannerSize = BannerSize.SmartBanner;

    [Tooltip("The application identifier. Example value: com.company.app.")]
    private string bundleIdentifier;

    [Header("Google Play")]
    public string gpMoreFunURL;

    [Tooltip("Google Play: Admob Banner ID")]
    public string gpAdmobBannerID;

    [Tooltip("Google Play: Admob Interstitial ID")]
    public string gpAdmobInterstitialID;

    [Tooltip("Google Play: Admob House Interstitial ID")]
    public string gpAdmobRewardedID;

    [Tooltip("Google Play: Unity Ads ID")]
    public string gpUnityAdsID;

    [Tooltip("Google Play: StartApp Application ID")]
    public string gpStartAppApplicationID;

    public string gpIronSourceID;
    public string gpApplovinSdkKey;

    /// <summary>
    /// Working copies filled from the gp-prefixed fields in initialize. The AdMob request calls
    /// read these, so they must be set before any request is made.
    /// </summary>
    private string moreFunURL;
    private string rateUsURL;

    private string admobBannerID;
    private string admobInterstitialID;
    private string admobRewardedID;
    private string unityAdsID;
    private string applovinSdkKey;
    private string ironSourceID;

    /// <summary>
    /// Keep initializeAdmob* from requesting a unit twice. The Show methods re-request directly and
    /// do not check these flags.
    /// </summary>
    private bool initAdmobBanner;
    private bool initAdmobInterstitial;
    private bool initAdmobRewarded;

    private string store;

    /// <summary>
    /// Wraps the Google Mobile Ads calls. HideBanner and ShowBanner read its bannerView, and the
    /// Show methods read its rewardBasedVideo.
    /// </summary>
    public AdMob adMob = new AdMob();

    private static AvalonSdk _instance;

    public GameObject CrossPromo;
    private CrossPromo crossPromo;


    /// <summary>
    /// Runs after Awake, by which point initialize has called IronSource.Agent.init. This loads the
    /// first interstitial, and ShowIntersitial loads each later one.
    /// </summary>
    void Start()
    {

        IronSource.Agent.loadInterstitial();
    }


    void Awake()
    {
        // Keeps the screen from dimming while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Overwrites the serialized identity fields with the runtime values.
        bundleIdentifier = Application.identifier;
        ProductName = Application.productName;
        BundleID = Application.identifier;

        // The first instance becomes the singleton, initializes and survives scene loads. Any
        // later copy destroys its own GameObject, so configuration on duplicates is ignored.
        if (_instance == null)
        {
            _instance = this;
            initialize();
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }


    /// <summary>
    /// Falls back to a scene search when read before any Awake has set _instance, and returns null
    /// if none exists. initialize runs on every read but does nothing after its first pass.
    /// </summary>
    public static AvalonSdk Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<AvalonSdk>();
                if (_instance && _instance.gameObject)
                    DontDestroyOnLoad(_instance.gameObject);
            }

            if (_instance != null)
            {
                _instance.initialize();
            }

            return _instance;
        }
    }

    public void LogScreen(string title)
    {
        Analytics.CustomEvent(title);
    }

    /// <summary>
    /// Birth year is approximated as the current year minus age. It can be one year off depending
    /// on whether the birthday has passed this year.
    /// </summary>
    public void SetGenderAge(Gender gender, int age)
    {
        Analytics.SetUserGender(gender);
        Analytics.SetUserBirthYear(DateTime.Today.Year - age);
        Debug.Log("Gender set : " + gender + " Birth year: " + (DateTime.Today.Year - age));
    }

    #region Buttons

    // Game General
    public void MoreFun()
    {
        // moreFunURL is only set by initialize, so this opens the Google Play value copied there.
        Application.OpenURL(moreFunURL);
    }

    public void RateUs()
    {
        // Builds the Play Store details link from the running app's identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    #endregion //Buttons

    /// <summary>
    /// Order matters here. Ids are copied before the banner and network requests read them.
    /// crossPromo is created before showAvalonInterstitial can use it. Event subscriptions sit
    /// inside the guard so each handler is added once.
    /// </summary>
    private void initialize()
    {
        if (!initialized)
        {
            store = "google";

            moreFunURL = gpMoreFunURL;
            admobBannerID = gpAdmobBannerID;
            admobInterstitialID = gpAdmobInterstitialID;
            admobRewardedID = gpAdmobRewardedID;
            unityAdsID = gpUnityAdsID;
            applovinSdkKey = gpApplovinSdkKey;
            ironSourceID = gpIronSourceID;
            IronSource.Agent.init(gpIronSourceID, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.OFFERWALL, IronSourceAdUnits.BANNER);
            // Parented under this persistent object so the cross-promo survives scene loads with
            // it. The CrossPromo prefab field must be assigned.
            GameObject go = Instantiate(CrossPromo, Vector3.zero, Quaternion.identity);
            go.transform.SetParent(transform);
      
            crossPromo = go.GetComponentInChildren<CrossPromo>();

            initializeAdmobBanner();

            // A network listed in several sequences reaches initAdNetwork more than once. The
            // AdMob flags and Unity's isInitialized check stop repeats, but AppLovin's init runs
            // each time it appears.
            foreach (var sequence in adSequences)
            {
                foreach (var adNet in sequence.adSequence)
                {
                    initAdNetwork(adNet);
                }

                initAdNetwork(sequence.failOver);
            }

            initialized = true;
            IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
            IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
            IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
            IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
            IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
            IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
            IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;


            IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
            IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;
        }
    }

    /// <summary>
    /// AVALONINTERSTITIAL needs no setup here because the cross-promo object already exists. EMPTY
    /// and the IronSource values do nothing.
    /// </summary>
    private void initAdNetwork(AdNetwork adNetwork)
    {
        switch (adNetwork)
        {
            case AdNetwork.EMPTY:
                break;
            case AdNetwork.ADMOBINTERSTITIAL:
                initializeAdmobInterstitial();
                break;
            case AdNetwork.ADMOBREWARDEDVIDEO:
                initializeAdmobRewardedVideo();
                break;
            case AdNetwork.AVALONINTERSTITIAL:

                break;
            case AdNetwork.UNITYADS:
                initializeUnityAds();
                break;
            case AdNetwork.APPLOVIN:
                initializeApplovin();
                break;
        }
    }

    private void initializeApplovin()
    {
        // The SDK key must be set before InitializeSdk.
        AppLovin.SetSdkKey(applovinSdkKey);
        AppLovin.InitializeSdk();
    }

    /// <summary>
    /// Ids past the end of adSequences are ignored.
    /// </summary>
    public void ShowSequence(int sequenceId)
    {
        if (adSequences.Length - 1 >= sequenceId)
        {
            AdSequence sequence = adSequences[sequenceId];
            // A sequence with skipFirst shows nothing on its first call and only consumes the
            // flag.
            if (sequence.skipFirst && sequence.IsFirst)
            {
                sequence.IsFirst = false;
                return;
            }
            // Reading Count advances the rotation, so each call moves one slot forward whether or
            // not the ad shows.
            var currNetwork = sequence.adSequence[sequence.Count];
            Debug.Log(currNetwork);
            var showNetwork = showAdNetwork(currNetwork);

            // A false result means the network had nothing ready, so the sequence's failOver gets
            // a chance.
            if (!showNetwork)
            {
                ShowFailover(currNetwork, sequence.failOver);
            }
        }
    }


    /// <summary>
    /// Starts at true, so EMPTY and unlisted values report success and never trigger a failover.
    /// </summary>
    public bool showAdNetwork(AdNetwork currNetwork)
    {
        bool hasAdShowed = true;

        switch (currNetwork)
        {
            case AdNetwork.EMPTY:
                break;
            case AdNetwork.ADMOBINTERSTITIAL:
                hasAdShowed = ShowAdmobInterstitial();
                break;
            case AdNetwork.ADMOBREWARDEDVIDEO:
                hasAdShowed = ShowAdmobRewardedVideo();
                break;
            case AdNetwork.AVALONINTERSTITIAL:
                hasAdShowed = showAvalonInterstitial();
                break;
            case AdNetwork.UNITYADS:
                hasAdShowed = ShowUnityAd();
                break;
            case AdNetwork.APPLOVIN:
                hasAdShowed = ShowApplovin();
                break;
            case AdNetwork.IRONSOURCEINTERSTITIAL:
                hasAdShowed = ShowIntersitial();
                break;
            case AdNetwork.IRONSOURCEREWARDEDVIDEO:
                hasAdShowed = ShowRewarded();
                break;
        }

        return hasAdShowed;
    }

    /// <summary>
    /// Maps the inspector BannerSize to the matching AdSize and requests the banner once, at
    /// admobBannerPosition.
    /// </summary>
    public void initializeAdmobBanner()
    {
        if (!initAdmobBanner)
        {
            switch (admobBannerSize)
            {
                case BannerSize.Banner:
                    adMob.RequestBanner(admobBannerID, AdSize.Banner, admobBannerPosition);
                    break;
                case BannerSize.IABBanner:
                    adMob.RequestBanner(admobBannerID, AdSize.IABBanner, admobBannerPosition);
                    break;
                case BannerSize.Leaderboard:
                    adMob.RequestBanner(admobBannerID, AdSize.Leaderboard, admobBannerPosition);
                    break;
                case BannerSize.MediumRectangle:
                    adMob.RequestBanner(admobBannerID, AdSize.MediumRectangle, admobBannerPosition);
                    break;
                case BannerSize.SmartBanner:
                    adMob.RequestBanner(admobBannerID, AdSize.SmartBanner, admobBannerPosition);
                    break;
            }

            initAdmobBanner = true;
        }
    }

    /// <summary>
    /// Always reports success, so no failover follows this network.
    /// </summary>
    private bool showAvalonInterstitial()
    {
        crossPromo.showZalrefenAds();

        return true;
    }

    private void initializeAdmobInterstitial()
    {
        if (!initAdmobInterstitial)
        {
            adMob.RequestInterstitial(admobInterstitialID);
            initAdmobInterstitial = true;
        }
    }

    private void initializeAdmobRewardedVideo()
    {
        if (!initAdmobRewarded)
        {
            adMob.RequestRewardBasedVideo(admobRewardedID);
            initAdmobRewarded = true;
        }
    }

    private void initializeUnityAds()
    {
        // Skipped on unsupported platforms and when Unity Ads is already initialized, which makes
        // repeated calls harmless.
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(unityAdsID);
        }
    }

    private bool ShowAdmobInterstitial()
    {
        // The next interstitial is requested whether or not this one showed, so one is loading for
        // the next call.
        bool hasAdShowed = adMob.ShowInterstitial();
        adMob.RequestInterstitial(admobInterstitialID);

        return hasAdShowed;
    }

    public bool ShowAdmobRewardedVideo()
    {
        bool hasAdShowed = true;

        // Shows only a loaded video. A new one is requested either way.
        if (adMob.rewardBasedVideo.IsLoaded())
        {
            adMob.rewardBasedVideo.Show();
        }
        else
        {
            hasAdShowed = false;
        }

        adMob.RequestRewardBasedVideo(admobRewardedID);

        return hasAdShowed;
    }

    public bool ShowApplovin()
    {
        bool hasAdShowed = true;

        // Preloads before and after the check so an interstitial is being fetched for the next
        // call.
        AppLovin.PreloadInterstitial();
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
        }
        else
        {
            hasAdShowed = false;
        }

        AppLovin.PreloadInterstitial();

        return hasAdShowed;
    }

    public void HideBanner()
    {
        // Acts only once the banner view exists.
        if (adMob != null)
        {
            if (adMob.bannerView != null)
            {
                adMob.HideAdmobBanner();
            }
        }
    }

    public void ShowBanner()
    {
        if (adMob != null)
        {
            if (adMob.bannerView != null)
            {
                // A no-op after the first banner request; it only keeps the request flag
                // consistent before showing.
                initializeAdmobBanner();
                adMob.ShowAdmobBanner();
            }
        }
    }

    public bool ShowUnityAd()
    {
        bool hasAdShowed = true;

        // Uses the "video" placement and does not request a new ad afterwards.
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
        else
        {
            hasAdShowed = false;
        }

        Debug.Log("Please use admob mediation");

        return hasAdShowed;
    }

    public bool isUnityRewardedAvailable()
    {
        return true;
    }

    public bool ShowUnityRewardedAd()
    {
        Debug.Log("Please use admob mediation");
        return true;
    }

    //Private functions
    private void ShowFailover(AdNetwork current, AdNetwork failOver)
    {
        Debug.Log("Failed: " + current);
        // Skips the failover when it is the network that just failed. If the first failover
        // attempt returns false, it is called once more and the result is not checked.
        if (current != failOver)
        {
            var hasAdShowed = showAdNetwork(failOver);
            Debug.Log("fail over result " + hasAdShowed);
            if (!hasAdShowed)
            {
                showAdNetwork(failOver);
            }
        }
    }
    public void ShowSplashAd()
    {
        // Shows the StartApp splash ad.
        StartAppWrapper.showSplash();

    }

    void OnApplicationPause(bool isPaused)
    {
        Debug.Log("unity-script: OnApplicationPause = " + isPaused);
        // Forwards pause and resume to IronSource.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    /************* Banner API *************/
    void BannerAdLoadedEvent()
    {
        Debug.Log("unity-script: I got BannerAdLoadedEvent");
    }
    void BannerAdLoadFailedEvent(IronSourceError error)
    {
        Debug.Log("unity-script: I got BannerAdLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
    }
    void BannerAdClickedEvent()
    {
        Debug.Log("unity-script: I got BannerAdClickedEvent");
    }
    void BannerAdScreenPresentedEvent()
    {
        Debug.Log("unity-script: I got BannerAdScreenPresentedEvent");
    }
    void BannerAdScreenDismissedEvent()
    {
        Debug.Log("unity-script: I got BannerAdScreenDismissedEvent");
    }
    void BannerAdLeftApplicationEvent()
    {
        Debug.Log("unity-script: I got BannerAdLeftApplicationEvent");
    }

    /************* Interstitial AdAPI *************/
    void InterstitialAdReadyEvent()
    {
        // Subscribed in initialize. The interstitial handlers only log, so readiness is checked by
        // polling isInterstitialReady in ShowIntersitial.
        Debug.Log("unity-script: I got InterstitialAdReadyEvent");
    }
    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        Debug.Log("unity-script: I got InterstitialAdLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
    }
    void InterstitialAdShowSucceededEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdShowSucceededEvent");
    }
    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log("unity-script: I got InterstitialAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }
    void InterstitialAdClickedEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdClickedEvent");
    }
    void InterstitialAdOpenedEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdOpenedEvent");
    }
    void InterstitialAdClosedEvent()
    {
        Debug.Log("unity-script: I got InterstitialAdClosedEvent");
    }

    /************* RewardedVideo AdAPI *************/
    void RewardedVideoAvailabilityChangedEvent(bool canShowAd)
    {
        // Subscribed in initialize. The rewarded handlers only log, including the placement's
        // reward amount and name.
        Debug.Log("unity-script: I got RewardedVideoAvailabilityChangedEvent, value = " + canShowAd);
    }
    void RewardedVideoAdOpenedEvent()
    {
        Debug.Log("unity-script: I got RewardedVideoAdOpenedEvent");
    }
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        Debug.Log("unity-script: I got RewardedVideoAdRewardedEvent, amount = " + placement.getRewardAmount() + " name = " + placement.getRewardName());
    }
    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("unity-script: I got RewardedVideoAdClosedEvent");
    }
    void RewardedVideoAdStartedEvent()
    {
        Debug.Log("unity-script: I got RewardedVideoAdStartedEvent");
    }
    void RewardedVideoAdEndedEvent()
    {
        Debug.Log("unity-script: I got RewardedVideoAdEndedEvent");
    }
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log("unity-script: I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }
    void RewardedVideoAdClickedEvent(IronSourcePlacement placement)
    {
        Debug.Log("unity-script: I got RewardedVideoAdClickedEvent, name = " + placement.getRewardName());
    }

    private bool ShowIntersitial()
    {
        bool hasAdShowed = true;
        // After showing, the next interstitial is loaded right away so a later call can find one
        // ready.
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
           
            IronSource.Agent.loadInterstitial();
            
        }
        else
        {
            hasAdShowed = false;
            Debug.Log("unity-script: IronSource.Agent.isInterstitialReady - False");
        }
        return hasAdShowed;
    }

    private bool ShowRewarded()
    {
        bool hasAdShowed = true;
        // Reports false when no rewarded video is available and does not request one.
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();

        }
        else
        {
            hasAdShowed = false;
            Debug.Log("unity-script: IronSource.Agent.isRewardedVideoAvailable - False");
        }

        return hasAdShowed;
    }
}
