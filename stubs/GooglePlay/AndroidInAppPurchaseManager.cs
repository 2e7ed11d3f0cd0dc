// Stand-in for Stan's Assets' Google Play billing (AndroidInAppPurchaseManager): four products with their
// prices; a purchase is answered unpaid, unless a test has called AnswerPaid(true).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

public class GoogleProductTemplate
{
    public string SKU;
    public string LocalizedPrice;
    public float Price;
    public string PriceCurrencyCode;
}

public class GooglePurchaseTemplate
{
    public string SKU, orderId, originalJson, signature;
}

public class BillingResult
{
    public bool isSuccess;
    public string message;
    public GooglePurchaseTemplate purchase;
}

public class AndroidInAppPurchaseManager
{
    static AndroidInAppPurchaseManager client;
    static bool answerPaid;

    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionProductPurchased;

    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();

    static AndroidInAppPurchaseManager() { Host.Resetting += Reset; }

    static void Reset()
    {
        client = null;
        answerPaid = false;
        ActionBillingSetupFinished = null;
        ActionProductPurchased = null;
    }

    AndroidInAppPurchaseManager()
    {
        // These four products are fixed and present as soon as the client is made, unlike the real
        // plugin, which gets its product list from Google Play.
        AddProduct("buycrys300", "$0.99", 0.99f);
        AddProduct("buycrys1000", "$2.99", 2.99f);
        AddProduct("buycrys3000", "$6.99", 6.99f);
        AddProduct("noads", "$1.99", 1.99f);
    }

    void AddProduct(string sku, string localizedPrice, float price)
    {
        GoogleProductTemplate product = new GoogleProductTemplate();
        product.SKU = sku;
        product.LocalizedPrice = localizedPrice;
        product.Price = price;
        product.PriceCurrencyCode = "USD";
        Products.Add(product);
    }

    public static AndroidInAppPurchaseManager Client
    {
        get
        {
            if (client == null) client = new AndroidInAppPurchaseManager();
            return client;
        }
    }

    // A test's own hook: from now until the next scene, purchases are paid (true) or unpaid (false).
    public static void AnswerPaid(bool paid) { answerPaid = paid; }

    /// <summary>
    /// Setup always succeeds in this stub and needs no connection, unlike the real billing setup,
    /// which can fail.
    /// </summary>
    public void Connect()
    {
        Debug.Log("Billing: connected, " + Products.Count + " products");
        BillingResult result = new BillingResult();
        result.isSuccess = true;
        result.message = "Billing set up";
        if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(result);
    }

    public void Purchase(string SKU)
    {
        BillingResult result = new BillingResult();
        GoogleProductTemplate product = Products.Find(p => p.SKU == SKU);
        if (product == null) {
            result.message = "Unknown product " + SKU;
        } else if (!answerPaid) {
            result.message = "The payment for " + SKU + " was not made";
        } else {
            result.isSuccess = true;
            result.message = "Purchased " + SKU + " for " + product.LocalizedPrice;
            result.purchase = NewPurchase(SKU);
        }
        Debug.Log("Billing: purchase " + SKU + ": " + result.message);
        if (ActionProductPurchased != null) ActionProductPurchased(result);
    }

    static GooglePurchaseTemplate NewPurchase(string sku)
    {
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
        purchase.SKU = sku;
        purchase.orderId = string.Format(CultureInfo.InvariantCulture, "GPA.{0:D4}-{1:D4}-{2:D4}-{3:D5}",
            System.Random.Shared.Next(10000), System.Random.Shared.Next(10000), System.Random.Shared.Next(10000),
            System.Random.Shared.Next(100000));
        Dictionary<string, object> receipt = new Dictionary<string, object>();
        receipt["orderId"] = purchase.orderId;
        receipt["productId"] = sku;
        receipt["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        receipt["purchaseState"] = 0;
        purchase.originalJson = JsonConvert.SerializeObject(receipt);
        // This is a SHA-256 hash of the receipt, not an RSA signature by Google, so a check
        // against the app's Google Play public key will not pass.
        purchase.signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(purchase.originalJson)));
        return purchase;
    }
}
