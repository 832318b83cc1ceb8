// Stand-in for the AppLovin SDK: no ad is really shown. An interstitial preloads only once the SDK
// is initialised with a key; showing it uses it up.
using UnityEngine;

public static class AppLovin
{
    private static string sdkKey;
    private static bool initialized;
    private static bool preloaded;

    public static void SetSdkKey(string key) => sdkKey = key;
    public static void InitializeSdk() => initialized = !string.IsNullOrEmpty(sdkKey);

    public static void PreloadInterstitial() => preloaded |= initialized;
    public static bool HasPreloadedInterstitial() => preloaded;

    public static void ShowInterstitial()
    {
        if (preloaded)
            Debug.Log("AppLovin interstitial shown");
        preloaded = false;
    }
}
