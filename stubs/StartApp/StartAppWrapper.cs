// Stand-in for the StartApp SDK: no ad is really shown. The back button shows a loaded ad and
// answers true, else answers false.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum BannerType
        {
            AUTOMATIC
        }

        public enum BannerPosition
        {
            BOTTOM,
            TOP
        }

        private static bool adLoaded;

        public static void loadAd()
        {
            adLoaded = true;
            Debug.Log("StartApp ad loaded");
        }

        public static void showSplash() => Debug.Log("StartApp splash ad shown");

        public static bool onBackPressed(string gameObjectName)
        {
            if (!adLoaded)
                return false;
            adLoaded = false;
            Debug.Log("StartApp ad shown on the back button of " + gameObjectName);
            return true;
        }
    }
}
