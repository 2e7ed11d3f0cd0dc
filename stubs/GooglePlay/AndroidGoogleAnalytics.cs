// Stand-in for Stan's Assets' AndroidGoogleAnalytics: tracking, events and e-commerce hits are printed
// as lines instead of being sent.
using System.Globalization;
using UnityEngine;

public class AndroidGoogleAnalytics
{
    public static AndroidGoogleAnalytics Instance { get; } = new AndroidGoogleAnalytics();

    public void StartTracking() { Debug.Log("GoogleAnalytics: tracking started"); }

    public void SendEvent(string category, string action, string label)
    {
        Debug.Log("GoogleAnalytics event category=" + category + ", action=" + action + ", label=" + label);
    }

    public void CreateTransaction(string transactionId, string affiliation, float revenue, float tax, float shipping,
        string currencyCode)
    {
        Debug.Log("GoogleAnalytics transaction id=" + transactionId + ", affiliation=" + affiliation
            + ", revenue=" + Format(revenue) + ", tax=" + Format(tax) + ", shipping=" + Format(shipping)
            + ", currencyCode=" + currencyCode);
    }

    public void CreateItem(string transactionId, string name, string sku, string category, float price, int quantity,
        string currencyCode)
    {
        Debug.Log("GoogleAnalytics item transaction=" + transactionId + ", name=" + name + ", sku=" + sku
            + ", category=" + category + ", price=" + Format(price) + ", quantity=" + quantity
            + ", currencyCode=" + currencyCode);
    }

    static string Format(float value) { return value.ToString(CultureInfo.InvariantCulture); }
}
