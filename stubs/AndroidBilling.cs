// Stand-in for the Android in-app billing plug-in: billing is not rebuilt. It answers as the store
// answers a user who has not paid: connecting and reading products succeed, nothing is owned, and every
// purchase fails. Only a test's own call to Sell lets a purchase of that product go through.
using System;
using System.Collections.Generic;

public enum AN_InAppType { Consumable, NonConsumable }

public class ProductDetails {
    public string SKU;
    public string PriceCurrencyCode;
    public long PriceAmountMicros;
    public AN_InAppType ProductType;
}

public class BillingPurchase {
    public string SKU;
    public string Token;
    public string Signature;
}

public class BillingResult {
    public const int Ok = 0, UserCanceled = 1;
    public int Response { get; private set; }
    public string Message { get; private set; }
    public BillingPurchase Purchase { get; private set; }
    public bool IsSuccess { get { return Response == Ok; } }
    public bool IsFailure { get { return !IsSuccess; } }

    public BillingResult(int response, string message, BillingPurchase purchase = null) {
        Response = response;
        Message = message;
        Purchase = purchase;
    }
}

public class BillingInventory {
    public readonly List<ProductDetails> Products = new List<ProductDetails>();
    internal readonly Dictionary<string, BillingPurchase> Owned = new Dictionary<string, BillingPurchase>();

    public bool IsProductPurchased(string sku) { return Owned.ContainsKey(sku); }

    public ProductDetails GetProductDetails(string sku) { return Products.Find(p => p.SKU == sku); }
}

public class AndroidInAppPurchaseManager {
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;

    public static AndroidInAppPurchaseManager Client { get; private set; } = new AndroidInAppPurchaseManager();

    public readonly BillingInventory Inventory = new BillingInventory();
    private readonly HashSet<string> _sold = new HashSet<string>();

    /// <summary>A fresh client with no listeners, for a test's fresh scene.</summary>
    public static void Reset() {
        ActionBillingSetupFinished = ActionRetrieveProducsFinished = ActionProductPurchased = ActionProductConsumed = null;
        Client = new AndroidInAppPurchaseManager();
    }

    /// <summary>For tests only: the store lists this product and lets the user pay for it.</summary>
    public void Sell(ProductDetails product) {
        Inventory.Products.Add(product);
        _sold.Add(product.SKU);
    }

    public void Connect() {
        if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(BillingResult.Ok, "Billing connected"));
    }

    public void RetrieveProducDetails() {
        if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(BillingResult.Ok, "Products retrieved"));
    }

    public void Purchase(string sku) {
        var result = new BillingResult(BillingResult.UserCanceled, "Purchase canceled: " + sku);
        if (_sold.Contains(sku)) {
            var purchase = new BillingPurchase { SKU = sku, Token = Guid.NewGuid().ToString("N"), Signature = string.Empty }; // nothing here signs it
            Inventory.Owned[sku] = purchase;
            result = new BillingResult(BillingResult.Ok, "Purchased", purchase);
        }
        if (ActionProductPurchased != null) ActionProductPurchased(result);
    }

    public void Consume(string sku) {
        BillingPurchase purchase;
        if (!Inventory.Owned.Remove(sku, out purchase)) return;
        if (ActionProductConsumed != null) ActionProductConsumed(new BillingResult(BillingResult.Ok, "Consumed", purchase));
    }
}
