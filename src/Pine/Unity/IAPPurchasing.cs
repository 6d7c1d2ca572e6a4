// Pine framework: the game's in-app purchases. Products are registered with the store (UnityEngine.Purchasing) while
// loading, then bought by their store id; prices shown come from the store's product metadata once it is initialized.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Pine.Unity
{
    public class IAPPurchasing
    {
        public static IAPPurchasing _this = new IAPPurchasing();

        const string KeyPayingUser = "IAP_PAYING_USER";

        bool _isInitialized;

        // Starts a new catalog: products are added, then InitializeProductPurchasing opens the store.
        public void Init()
        {
            _isInitialized = false;
        }

        public void AddProduct(string storeId, ProductType type, IDs ids)
        {
            PurchasingStandIn.AddProduct(storeId, type, ids);
        }

        public void InitializeProductPurchasing()
        {
            _isInitialized = true;
            Debug.Log("[IAP] store initialized");
        }

        public ProductMetadata GetProductMetaData(string storeId)
        {
            return _isInitialized ? PurchasingStandIn.GetMetadata(storeId) : null;
        }

        // onSuccess(storeId) once the store has charged; onFail(storeId, reason) otherwise.
        public void BuyProductID(string storeId, Action<string> onSuccess, Action<string, string> onFail)
        {
            if (!_isInitialized)
            {
                onFail?.Invoke(storeId, "PurchasingUnavailable");
                return;
            }
            if (!PurchasingStandIn.Purchase(storeId))
            {
                onFail?.Invoke(storeId, "PaymentDeclined");
                return;
            }
            PlayerPrefs.SetInt(KeyPayingUser, 1);
            onSuccess?.Invoke(storeId);
        }

        // Asks the store for the non-consumables the user owns: onRestored(storeId) for each, then onComplete(true);
        // the store keeps no receipts here, so none comes back.
        public void RestorePurchases(Action<string> onRestored, Action<string, string> onFailed, Action<bool> onComplete, Action<string> onError)
        {
            if (!_isInitialized)
            {
                onError?.Invoke("PurchasingUnavailable");
                return;
            }
            onComplete?.Invoke(true);
        }

        // The price before the discount: the store price raised back by percentOff, in the store's currency.
        public string ConvertPrice(ProductMetadata meta, int percentOff)
        {
            string price = meta.localizedPriceString;
            int digit = price.IndexOfAny("0123456789".ToCharArray());
            string currency = digit > 0 ? price.Substring(0, digit) : string.Empty;
            decimal value = meta.localizedPrice * 100 / (100 - percentOff);
            return currency + Math.Round(value, 2);
        }

        public bool IsPayingUser()
        {
            return PlayerPrefs.GetInt(KeyPayingUser, 0) == 1;
        }
    }
}
