/*
 * Handles Android in-app purchases for two products: ad removal and a level key that is consumed
 * after purchase. Start connects the billing client, and once setup succeeds it fetches product
 * details, re-applies an owned ad removal to the user data and consumes any owned key. An
 * ad-removal purchase sets the no-ads flag, reports analytics and raises PurchaseSuccessAction
 * directly. A key purchase is consumed first, and its success is raised from the consume callback.
 * A failed purchase raises PurchaseCanceledAction with an empty string.
 */
using System;
using Assets._Scripts.Data;
using Assets._Scripts.Util;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._Scripts.Store
{
    public class StoreController : MonoBehaviour
    {
        public const string RemoveAdsId = "com.brirelia.parallyzed.removeads";
        public const string LevelKeyId = "com.brirelia.parallyzed.key";
        private bool _isInited;
        private AnalyticsController _analyticsController;
        public Action<string> PurchaseSuccessAction;
        public Action<string> PurchaseCanceledAction;
        public Action<string> PurchaseDeferredAction;

        private void Start()
        {
            // Survives scene loads, so the static billing event subscriptions made below keep
            // pointing at a live object.
            DontDestroyOnLoad(gameObject);
            _analyticsController = FindObjectOfType<AnalyticsController>();

            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
            AndroidInAppPurchaseManager.Client.Connect();
        }

        private void OnBillingConnected(BillingResult billingResult)
        {
            // This handler runs once: it detaches itself, so a later setup event does not start
            // another product fetch.
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
            if (billingResult.IsSuccess)
            {
                // Product details are requested only after a successful connection, and the
                // retrieve handler also detaches itself once it fires.
                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
                AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            }

            Debug.Log("Connection Responce: " + billingResult.Response + " " + billingResult.Message);
        }

        private void OnRetrieveProductsFinised(BillingResult billingResult)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
            if (billingResult.IsSuccess)
            {
                _isInited = true;

                // Re-applies an owned ad removal to the user data each time the inventory is
                // loaded.
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(RemoveAdsId))
                {
                    FindObjectOfType<AbstractUserData>().NoAdsBought = true;
                }
                // A key still owned at load is consumed here, so it reaches OnProductConsumed like
                // a fresh purchase, which reports analytics and raises PurchaseSuccessAction.
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(LevelKeyId))
                {
                    AndroidInAppPurchaseManager.Client.Consume(LevelKeyId);
                }
            }

            Debug.Log("Connection Response: " + billingResult.Response + " " + billingResult.Message + " " + AndroidInAppPurchaseManager.Client.Inventory.Products.Count);
        }

        private void OnProductConsumed(BillingResult billingResult)
        {
            // Only the level key is reported to analytics here, but any consumed SKU still raises
            // PurchaseSuccessAction below.
            switch (billingResult.Purchase.SKU)
            {
                case LevelKeyId:
                    var product = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(billingResult.Purchase.SKU);
                    // Integer division of the micros price by 10000 keeps hundredths of the
                    // currency unit, truncated: 1,990,000 micros becomes 199. The reported id
                    // names the level after the pack's last unlocked one, so it is key_5 when that
                    // id is 4.
                    _analyticsController.PurchaseSuccessEvent(product.PriceCurrencyCode, (int)(product.PriceAmountMicros / 10000), "key",
                        "key_" + (FindObjectOfType<AbstractUserData>().GetPackLastUnlockLevelId() + 1),
                        "intro",
                        billingResult.Purchase.Token, billingResult.Purchase.Signature);
                    break;
            }

            if (PurchaseSuccessAction != null)
            {
                PurchaseSuccessAction(billingResult.Purchase.Token);
            }
        }

        private void OnProductPurchased(BillingResult billingResult)
        {
            // A failed or cancelled purchase reports an empty token and returns before any product
            // lookup.
            if (billingResult.IsFailure)
            {
                if (PurchaseCanceledAction != null)
                {
                    PurchaseCanceledAction(string.Empty);
                }
                return;
            }

            Debug.Log("OnProductPurchased: " + billingResult.Purchase.SKU);

            var product = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(billingResult.Purchase.SKU);
            switch (billingResult.Purchase.SKU)
            {
                case RemoveAdsId:
                    FindObjectOfType<AbstractUserData>().NoAdsBought = true;
                    _analyticsController.PurchaseSuccessEvent(product.PriceCurrencyCode, (int)(product.PriceAmountMicros / 10000), "general", "removeads", "settings",
                        billingResult.Purchase.Token, billingResult.Purchase.Signature);
                    break;
                case LevelKeyId:
                    // The key is consumed at once, and its success event comes later from
                    // OnProductConsumed.
                    AndroidInAppPurchaseManager.Client.Consume(LevelKeyId);
                    Debug.Log("OnProductPurchased:Consume " + LevelKeyId);
                    break;
            }

            // Products of any type other than NonConsumable return here without raising success,
            // and for a consumed product the consume callback raises it instead.
            if (product.ProductType != AN_InAppType.NonConsumable)
            {
                return;
            }

            if (PurchaseSuccessAction != null)
            {
                PurchaseSuccessAction(billingResult.Purchase.Token);
            }
        }

        public void BuyTestProduct()
        {
            AndroidInAppPurchaseManager.Client.Purchase("android.test.purchased");
        }

        public void BuyRemoveAdsProduct()
        {
            InternalBuy(RemoveAdsId);
        }

        public void BuyLevelKeyProduct()
        {
            InternalBuy(LevelKeyId);
        }

        /// <summary>
        /// Both buy methods route through here, and the result arrives later through
        /// OnProductPurchased.
        /// </summary>
        private void InternalBuy(string id)
        {
            AndroidInAppPurchaseManager.Client.Purchase(id);
        }

        public void RestorePurchases()
        {
            // Runs the same product fetch as the initial connection, so it re-applies ad removal
            // and consumes any owned key; the handler detaches itself after one result.
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
    }
}
