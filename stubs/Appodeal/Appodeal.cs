// Stand-in for the Appodeal ads SDK: an ad of every type is always loaded, and showing one
// sends the app to the background and back, as a full-screen ad does on a phone.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 2;

        public static bool isLoaded(int adType) { return true; }

        public static bool show(int adType)
        {
            string name = adType == INTERSTITIAL ? "interstitial" : adType == REWARDED_VIDEO ? "rewarded video" : "ad of type " + adType;
            Debug.Log("Appodeal: " + name + " shown");
            Host.SendApplicationPause(true);
            Host.SendApplicationPause(false);
            return true;
        }
    }
}
