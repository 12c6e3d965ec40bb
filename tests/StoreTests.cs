/*
 * Drives StoreController against the Android in-app purchase client, counting the store's success
 * and cancel events and checking the flag it sets on TvOsUserData. StartStore must run after any
 * SellBoth or Purchase setup, since the store reads owned products as it starts.
 */
using Assets._Scripts.Data;
using Assets._Scripts.Store;
using Assets._Scripts.Util;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class StoreTests : SceneTest {
        private TvOsUserData _data;
        private int _successes, _cancels;

        private StoreController StartStore() {
            _data = Add<TvOsUserData>();
            _data.InitPack(0, 14, 3);
            Add<AnalyticsController>();
            var store = Add<StoreController>();
            store.PurchaseSuccessAction += token => _successes++;
            store.PurchaseCanceledAction += token => _cancels++;
            // One engine step lets the store's start-up run, so StartReadsOwnedProducts can assert
            // right after this returns.
            Engine.Step();
            return store;
        }

        private static void SellBoth() {
            // Prices are in micros: 1990000 is logged as "EUR 199" and 990000 as "EUR 99", which
            // is micros divided by 10000.
            AndroidInAppPurchaseManager.Client.Sell(new ProductDetails { SKU = StoreController.RemoveAdsId, PriceCurrencyCode = "EUR", PriceAmountMicros = 1990000, ProductType = AN_InAppType.NonConsumable });
            AndroidInAppPurchaseManager.Client.Sell(new ProductDetails { SKU = StoreController.LevelKeyId, PriceCurrencyCode = "EUR", PriceAmountMicros = 990000, ProductType = AN_InAppType.Consumable });
        }

        [Fact]
        public void UnpaidPurchaseIsCanceled() {
            var store = StartStore();
            Assert.False(_data.NoAdsBought);
            store.BuyRemoveAdsProduct();
            store.BuyLevelKeyProduct();
            // Neither product was offered through SellBoth, so each buy ends in one cancel event
            // and no success.
            Assert.Equal(2, _cancels);
            Assert.Equal(0, _successes);
            Assert.False(_data.NoAdsBought);
        }

        [Fact]
        public void PaidPurchasesRemoveAdsAndConsumeTheKey() {
            SellBoth();
            var store = StartStore();
            var log = Output(store.BuyRemoveAdsProduct);
            Assert.True(_data.NoAdsBought);
            Assert.Equal(1, _successes);
            Assert.Contains("EUR 199 general removeads settings", log);

            log = Output(store.BuyLevelKeyProduct);
            Assert.Equal(2, _successes);
            // The key is consumable, so after a successful buy it is no longer in the inventory.
            Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(StoreController.LevelKeyId));
            Assert.Contains("EUR 99 key key_4 intro", log);
        }

        [Fact]
        public void StartReadsOwnedProducts() {
            SellBoth();
            AndroidInAppPurchaseManager.Client.Purchase(StoreController.RemoveAdsId);
            AndroidInAppPurchaseManager.Client.Purchase(StoreController.LevelKeyId);
            StartStore();
            Assert.True(_data.NoAdsBought);
            Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(StoreController.LevelKeyId));
            // Two products were owned, yet only one success event is expected here.
            Assert.Equal(1, _successes);
        }
    }
}
