// Stand-in for the Facebook SDK's app events (FB.AppEvents): each event is printed as a line
// with its parameters instead of being sent.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class FB
{
    public static class AppEvents
    {
        public static void LogEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            string value = valueToSum.HasValue ? " valueToSum=" + valueToSum.Value.ToString(CultureInfo.InvariantCulture) : "";
            Debug.Log("Facebook event " + logEvent + value + ": " + Describe(parameters));
        }

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            Debug.Log("Facebook purchase " + logPurchase.ToString(CultureInfo.InvariantCulture) + " " + currency + ": "
                + Describe(parameters));
        }

        static string Describe(Dictionary<string, object> parameters)
        {
            if (parameters == null) return "";
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in parameters)
                pairs.Add(pair.Key + "=" + System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            return string.Join(", ", pairs);
        }
    }
}
