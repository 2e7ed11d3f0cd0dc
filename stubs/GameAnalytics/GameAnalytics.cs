// Stand-in for the GameAnalytics SDK: each event is printed as a line instead of being sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics design event " + eventName);
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId,
            string cartType, string receipt, string signature)
        {
            Debug.Log("GameAnalytics business event currency=" + currency + ", amount=" + amount + ", itemType=" + itemType
                + ", itemId=" + itemId + ", cartType=" + cartType + ", receipt=" + receipt + ", signature=" + signature);
        }
    }
}
