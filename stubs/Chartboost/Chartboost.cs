// Stand-in for the Chartboost ads SDK: an interstitial is always cached; showing one asks the game
// whether it may, then displays it, sends the app to the background and back, and closes it.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial;

        // The ad is always cached already, never fails to load, and the player neither dismisses nor clicks it:
        // these are never raised, so their handlers are not kept.
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial { add { } remove { } }
        public static event Action<CBLocation> didDismissInterstitial { add { } remove { } }
        public static event Action<CBLocation> didClickInterstitial { add { } remove { } }
        public static event Action<CBLocation> didCacheInterstitial { add { } remove { } }

        static Chartboost() { Host.Resetting += Reset; }

        static void Reset()
        {
            didCloseInterstitial = null;
            didDisplayInterstitial = null;
            shouldDisplayInterstitial = null;
        }

        public static void showInterstitial(CBLocation location)
        {
            if (shouldDisplayInterstitial != null) {
                foreach (Func<CBLocation, bool> ask in shouldDisplayInterstitial.GetInvocationList()) {
                    if (!ask(location)) {
                        Debug.Log("Chartboost: interstitial at " + location + " not shown, the game declined it");
                        return;
                    }
                }
            }
            Debug.Log("Chartboost: interstitial shown at " + location);
            if (didDisplayInterstitial != null) didDisplayInterstitial(location);
            Host.SendApplicationPause(true);
            Host.SendApplicationPause(false);
            if (didCloseInterstitial != null) didCloseInterstitial(location);
        }
    }
}
