// Stand-in for the MobileAppTracking SDK: an event with its revenue and items is printed as a line
// instead of being measured.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace MATSDK
{
    public class MATItem
    {
        public string name;

        public MATItem(string name) { this.name = name; }
    }

    public class MATEvent
    {
        public string name;
        public float? revenue;
        public string currencyCode;
        public MATItem[] eventItems;

        public MATEvent(string name) { this.name = name; }
    }

    public static class MATBinding
    {
        public static void MeasureEvent(MATEvent matEvent)
        {
            List<string> parts = new List<string>();
            if (matEvent.revenue.HasValue) parts.Add("revenue=" + matEvent.revenue.Value.ToString(CultureInfo.InvariantCulture));
            if (matEvent.currencyCode != null) parts.Add("currencyCode=" + matEvent.currencyCode);
            if (matEvent.eventItems != null) {
                List<string> items = new List<string>();
                foreach (MATItem item in matEvent.eventItems) items.Add(item.name);
                parts.Add("items=" + string.Join(" ", items));
            }
            Debug.Log("MAT event " + matEvent.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
        }
    }
}
