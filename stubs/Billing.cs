// Stand-in for the Android in-app billing plug-in. No store is reached: every purchase is
// answered unpaid. Only a test's own call (AcceptNextPayment) makes one purchase paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum AndroidDialogResult { YES, NO }

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class GoogleProductTemplate
{
    public string SKU;
    public string Title;
}

public class BillingResult
{
    public bool isSuccess { get; }
    public GooglePurchaseTemplate purchase { get; }
    public int response { get; }
    public string message { get; }

    public BillingResult(bool success, int response, string message, GooglePurchaseTemplate purchase = null)
    {
        isSuccess = success; this.response = response; this.message = message; this.purchase = purchase;
    }
}

public class AndroidInventory
{
    public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
    public bool IsProductPurchased(string sku) => Purchases.Any(p => p.SKU == sku);
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> ActionProductPurchased = delegate { };
    public static event Action<BillingResult> ActionProductConsumed = delegate { };
    public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
    public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };

    public AndroidInventory Inventory { get; } = new AndroidInventory();
    readonly HashSet<string> paid = new HashSet<string>();

    /// <summary>For tests only: the next purchase of this product is paid.</summary>
    public void AcceptNextPayment(string sku) => paid.Add(sku);

    public void LoadStore() => ActionBillingSetupFinished(new BillingResult(true, 0, "Setup successful."));

    /// <summary>
    /// This reports details refreshed but never adds to Inventory.Products, which stays empty; the
    /// real plug-in fills it from the store.
    /// </summary>
    public void RetrieveProducDetails() => ActionRetrieveProducsFinished(new BillingResult(true, 0, "Inventory refreshed."));

    public void Purchase(string sku)
    {
        Engine.Report("billing", "purchase " + sku);
        if (!paid.Remove(sku))
        {
            ActionProductPurchased(new BillingResult(false, 1, "Not paid: no store here"));
            return;
        }
        var p = new GooglePurchaseTemplate { SKU = sku };
        Inventory.Purchases.Add(p);
        ActionProductPurchased(new BillingResult(true, 0, "Purchase successful.", p));
    }

    public void Consume(string sku)
    {
        var p = Inventory.Purchases.FirstOrDefault(x => x.SKU == sku);
        if (p == null)
        {
            ActionProductConsumed(new BillingResult(false, 8, "Item not owned"));
            return;
        }
        Inventory.Purchases.Remove(p);
        ActionProductConsumed(new BillingResult(true, 0, "Consume successful.", p));
    }
}
