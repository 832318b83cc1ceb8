using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class AdsTests : Scene
{
    private GameObject promoPanel;

    // The SDK as its scene holds it, with its CrossPromo prefab and the promo server's switch.
    private AvalonSdk Sdk(params AdSequence[] sequences)
    {
        // Set first, because ADS5 expects the store link to end with this identifier and ADS9
        // compares it with each entry's bundleId.
        Application.identifier = "com.example.builder";
        // The promo file does not exist, so the WWW stub only sets its error. As
        // ServerSwitchStaysOnWithoutAMatchOrAServer shows, adsEnabling then stays on.
        Server(new Uri(Path.Combine(Path.GetTempPath(), "no-such-promo.xml")).AbsoluteUri);
        GameObject prefab = Go("CrossPromoPrefab");
        prefab.AddComponent<CrossPromo>().promoPanel = Off("PromoPanel", prefab);
        var sdk = Add<AvalonSdk>("AvalonSdk");
        sdk.CrossPromo = prefab;
        sdk.adSequences = sequences;
        sdk.gpIronSourceID = "ironsource-key";
        sdk.gpAdmobBannerID = "banner-unit";
        sdk.gpAdmobInterstitialID = "interstitial-unit";
        sdk.gpAdmobRewardedID = "rewarded-unit";
        sdk.gpUnityAdsID = "unity-game";
        sdk.gpApplovinSdkKey = "applovin-key";
        sdk.gpMoreFunURL = "https://example.com/more";
        return sdk;
    }

    private AvalonSdk Started(params AdNetwork[] networks)
    {
        // Builds exactly one sequence, index 0, which is why ADS2 expects ShowSequence(1) to print
        // nothing.
        AvalonSdk sdk = Sdk(new AdSequence { adSequence = networks, failOver = AdNetwork.EMPTY });
        Run(0.04f);
        // The panel is read from the CrossPromo under the SDK after start-up, not from the prefab
        // built in Sdk.
        promoPanel = sdk.GetComponentInChildren<CrossPromo>().promoPanel;
        return sdk;
    }

    private static AvalonServerAds Server(string url)
    {
        // pickGame is static, so it is set back to 0 for every server built here; otherwise a
        // value from an earlier test would carry over.
        AvalonServerAds.pickGame = 0;
        var server = Add<AvalonServerAds>("ServerAds");
        server.crossPromoXMLUrlWeb = url;
        return server;
    }

    private static string Served(string games)
    {
        string path = Path.GetTempFileName();
        // Writes a games document with a count element and the given entries, and returns its file
        // URI, which the WWW stub reads from disk.
        File.WriteAllText(path, "<games><count id=\"2\"/>" + games + "</games>");
        return new Uri(path).AbsoluteUri;
    }

    private static string Game(int id, string bundleId, string adsEnabled) =>
        $"<game id=\"{id}\"><bundleId>{bundleId}</bundleId><adsEnabled>{adsEnabled}</adsEnabled></game>";

    [Fact]
    public void ADS1_StartUpKeepsOneSdkAndStartsEveryNetwork()
    {
        AvalonSdk sdk = Sdk(new AdSequence { adSequence = new[] { AdNetwork.UNITYADS }, failOver = AdNetwork.APPLOVIN });
        // A second AvalonSdk is added before the first frame, so both run start-up.
        var copy = Add<AvalonSdk>("Copy");
        string log = Printed(() => Run(0.02f));
        // The copy has been destroyed, so it tests false under the stub's null rules, and Instance
        // still holds the first SDK.
        Assert.False(copy);
        Assert.Same(sdk, AvalonSdk.Instance);
        // Start-up must have readied IronSource's interstitial, placed the CrossPromo copy as the
        // first child, loaded a full-width banner, initialised Unity Ads and made Applovin
        // showable.
        Assert.True(IronSource.Agent.isInterstitialReady());
        Assert.Contains("I got InterstitialAdReadyEvent", log);
        Assert.NotNull(sdk.transform.GetChild(0).GetComponent<CrossPromo>());
        Assert.Contains("AdMob banner loaded: full width", log);
        Assert.True(Advertisement.isInitialized);
        Assert.True(sdk.ShowApplovin());
    }

    [Fact]
    public void ADS2_ShowSequenceShowsEachNetworkInTurn()
    {
        AvalonSdk sdk = Started(AdNetwork.UNITYADS, AdNetwork.AVALONINTERSTITIAL);
        // With UNITYADS then AVALONINTERSTITIAL, call 1 shows Unity Ads and leaves the panel off.
        // Call 2 prints nothing from Unity Ads but turns the panel on. Call 3 wraps back to Unity
        // Ads.
        Assert.Contains("Unity Ads shows video", Printed(() => sdk.ShowSequence(0)));
        Assert.False(promoPanel.activeSelf);
        Assert.DoesNotContain("Unity Ads", Printed(() => sdk.ShowSequence(0)));
        Assert.True(promoPanel.activeSelf);
        Assert.Contains("Unity Ads shows video", Printed(() => sdk.ShowSequence(0)));
        Assert.Equal("", Printed(() => sdk.ShowSequence(1)));
    }

    [Fact]
    public void ShowSequenceSkipsOnlyTheFirstCallAndFallsOver()
    {
        AvalonSdk sdk = Sdk(new AdSequence { adSequence = new[] { AdNetwork.UNITYADS, AdNetwork.ADMOBINTERSTITIAL }, failOver = AdNetwork.AVALONINTERSTITIAL, skipFirst = true });
        // An empty interstitial id makes the AdMob interstitial step fail.
        sdk.gpAdmobInterstitialID = "";
        Run(0.04f);
        // With skipFirst the first call shows nothing, yet the second goes straight to
        // ADMOBINTERSTITIAL, so the skipped call still used up UNITYADS. AdMob then fails, the
        // AVALONINTERSTITIAL fail-over turns the panel on, and the third call starts again at
        // Unity Ads.
        Assert.Equal("", Printed(() => sdk.ShowSequence(0)));
        Assert.Contains("Failed: ADMOBINTERSTITIAL", Printed(() => sdk.ShowSequence(0)));
        Assert.True(sdk.GetComponentInChildren<CrossPromo>().promoPanel.activeSelf);
        Assert.Contains("Unity Ads shows video", Printed(() => sdk.ShowSequence(0)));
    }

    [Fact]
    public void ADS3_BannerShowsAndHides()
    {
        AvalonSdk sdk = Started(AdNetwork.EMPTY);
        Assert.Contains("AdMob banner shown", Printed(sdk.ShowBanner));
        Assert.Contains("AdMob banner hidden", Printed(sdk.HideBanner));
    }

    [Fact]
    public void ADS4_RewardedVideoShowsWhenLoadedAndAsksForTheNext()
    {
        AvalonSdk sdk = Started(AdNetwork.ADMOBREWARDEDVIDEO);
        // After a rewarded video is shown, the next one must already be loaded again; Unity's
        // rewarded ad is also available and showable.
        Assert.True(sdk.ShowAdmobRewardedVideo());
        Assert.True(sdk.adMob.rewardBasedVideo.IsLoaded());
        Assert.True(sdk.isUnityRewardedAvailable());
        Assert.True(sdk.ShowUnityRewardedAd());
    }

    [Fact]
    public void ADS5_LinksOpenMoreFunAndTheStorePage()
    {
        AvalonSdk sdk = Started(AdNetwork.EMPTY);
        Assert.Contains("OpenURL: https://example.com/more", Printed(sdk.MoreFun));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.builder", Printed(sdk.RateUs));
    }

    [Fact]
    public void ADS6_AnalyticsGetTheScreenAndTheBirthYear()
    {
        AvalonSdk sdk = Started(AdNetwork.EMPTY);
        Assert.Contains("Analytics event: Garage", Printed(() => sdk.LogScreen("Garage")));
        // The birth year sent is today's year minus the given age, so the expected value follows
        // the clock.
        Assert.Contains("birth year: " + (DateTime.Today.Year - 30), Printed(() => sdk.SetGenderAge(Gender.Female, 30)));
    }

    [Fact]
    public void ADS7_SplashAdShows()
    {
        Assert.Contains("splash ad shown", Printed(Started(AdNetwork.EMPTY).ShowSplashAd));
    }

    [Fact]
    public void ADS8_PauseReachesIronSource()
    {
        AvalonSdk sdk = Started(AdNetwork.EMPTY);
        // SendMessage with true reaches the SDK's OnApplicationPause, which must pass the pause on
        // to IronSource.
        Assert.Contains("IronSource: application paused", Printed(() => sdk.gameObject.SendMessage("OnApplicationPause", true)));
    }

    [Fact]
    public void ADS9_ServerSwitchFollowsTheMatchingEntry()
    {
        Application.identifier = "com.example.builder";
        // Entry 2 names this identifier with adsEnabled false, so ads go off. Entry 1 says true
        // but names another bundle and must not count.
        AvalonServerAds server = Server(Served(Game(1, "com.example.other", "true") + Game(2, "com.example.builder", "false")));
        var promo = Add<CrossPromo>("CrossPromo");
        promo.promoPanel = Off("PromoPanel");
        Run(0.04f);
        Assert.False(server.adsEnabling);
        // Once the server has switched ads off, asking CrossPromo to show leaves its panel hidden.
        promo.showZalrefenAds();
        Assert.False(promo.promoPanel.activeSelf);
    }

    [Fact]
    public void ServerSwitchStaysOnWithoutAMatchOrAServer()
    {
        Application.identifier = "com.example.builder";
        // The only entry says false but names another bundle, so the switch keeps its default of
        // on.
        AvalonServerAds unmatched = Server(Served(Game(1, "com.example.other", "false")));
        Run(0.04f);
        Assert.True(unmatched.adsEnabling);
        // Clears the first scene so the second server runs alone.
        Engine.Reset();
        AvalonServerAds unreachable = Server(new Uri(Path.Combine(Path.GetTempPath(), "no-such-promo.xml")).AbsoluteUri);
        // A missing promo file makes the server print its icon error and still leave ads on.
        Assert.Contains("icon ERROR", Printed(() => Run(0.04f)));
        Assert.True(unreachable.adsEnabling);
    }

    [Fact]
    public void ADS10_BackButtonShowsTheLoadedAdThenQuits()
    {
        Add<StartAppBackPlugin>("BackButton");
        Run(0.02f);
        // KeysUp is cleared after each Step, so Escape is added again before every frame. The
        // first press must keep the game running (Step gives true) while the loaded ad shows; the
        // second asks to quit (Step gives false).
        Input.KeysUp.Add(KeyCode.Escape);
        Assert.True(Engine.Step(0.02f));
        Input.KeysUp.Add(KeyCode.Escape);
        Assert.False(Engine.Step(0.02f));
    }
}
