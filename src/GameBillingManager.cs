/*
 * Connects the premium store to Android in-app billing and the game. Handlers are attached in
 * OnEnable and detached in OnDisable, and Start opens the billing connection. Once setup succeeds,
 * localized prices and the currency code are cached in static fields and eCtrl.GetPrices is
 * called. A successful purchase adds its price to revenue, then either removes ads or credits 300,
 * 1000 or 3000 crystals by SKU, and is reported to analytics.
 */
using UnityEngine;

public class GameBillingManager : MonoBehaviour
{
    public delegate void NoAdsEvent();
    /// <summary>
    /// Fired only after a successful noads purchase, following EventController.EnableNoAds; the
    /// null check skips it when nothing has subscribed.
    /// </summary>
    public static event NoAdsEvent EnableNoA;

    public EventController eCtrl;

    //Products of the premium store
    public const string BUYCRYS300 = "buycrys300";
    public const string BUYCRYS1000 = "buycrys1000";
    public const string BUYCRYS3000 = "buycrys3000";
    public const string NOADS = "noads";

    /// <summary>
    /// A static running sum of the Price of each successful purchase.
    /// </summary>
    public static float revenue;
    public static string currencyCode;
    public static string buycrys300price;
    public static string buycrys1000price;
    public static string buycrys3000price;
    public static string noadsprice;

    private void OnEnable()
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
    }

    private void Start()
    {
        AndroidInAppPurchaseManager.Client.Connect();
    }

    //Buttons of the premium store
    public void Purchase(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Purchase(SKU);
    }

    private void OnBillingConnected(BillingResult result)
    {
        // A failed setup leaves the cached prices as they were, null before any success, and
        // GetPrices is not called.
        if (!result.isSuccess)
        {
            return;
        }
        buycrys300price = Product(BUYCRYS300).LocalizedPrice;
        buycrys1000price = Product(BUYCRYS1000).LocalizedPrice;
        buycrys3000price = Product(BUYCRYS3000).LocalizedPrice;
        noadsprice = Product(NOADS).LocalizedPrice;
        currencyCode = Product(NOADS).PriceCurrencyCode;
        eCtrl.GetPrices();
    }

    private void OnProductPurchased(BillingResult result)
    {
        if (!result.isSuccess)
        {
            Debug.Log("Purchase failed: " + result.message);
            return;
        }
        GooglePurchaseTemplate purchase = result.purchase;
        GoogleProductTemplate product = Product(purchase.SKU);
        revenue += product.Price;
        if (purchase.SKU == NOADS)
        {
            EventController.EnableNoAds();
            if (EnableNoA != null)
            {
                EnableNoA();
            }
        }
        else if (purchase.SKU == BUYCRYS300)
        {
            eCtrl.BuyCrist(300);
        }
        else if (purchase.SKU == BUYCRYS1000)
        {
            eCtrl.BuyCrist(1000);
        }
        else if (purchase.SKU == BUYCRYS3000)
        {
            eCtrl.BuyCrist(3000);
        }
        // Reached for every successful purchase, including a SKU that matched none of the
        // branches.
        eCtrl.AnalyticsEventIAP("in_app_purchase", product.Price, purchase.SKU, purchase.orderId, purchase.originalJson, purchase.signature);
    }

    private GoogleProductTemplate Product(string SKU)
    {
        return AndroidInAppPurchaseManager.Client.Products.Find(p => p.SKU == SKU);
    }

    private void OnDisable()
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
    }
}
