/*
 * Static helpers that ask the Appodeal SDK to show a rewarded video or an interstitial ad.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class AppodealScript : MonoBehaviour
{
    public static void ShowVideo()
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public static void ShowStetial()
    {
        Appodeal.show(Appodeal.INTERSTITIAL);
    }
}
