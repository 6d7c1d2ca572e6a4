// Stand-in for Unity IAP (UnityEngine.Purchasing), written from the game's calls: products with store ids and metadata, and a store that answers unpaid: a purchase fails unless a test sets PurchasingStandIn.Paid.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    // A product's id in each store: { { id, store }, ... }.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) ids[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => ids.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public decimal localizedPrice { get; internal set; }
    }

    // The store: the game's purchasing code (Pine.Unity.IAPPurchasing) registers its products here and buys through it.
    public static class PurchasingStandIn
    {
        // Only a test sets it: the store then answers paid.
        public static bool Paid;

        static readonly Dictionary<string, ProductType> products = new Dictionary<string, ProductType>();

        public static void AddProduct(string id, ProductType type, IDs storeIds) => products[id] = type;

        // No store gives prices here: every product shows the same plain price.
        public static ProductMetadata GetMetadata(string id)
            => products.ContainsKey(id) ? new ProductMetadata { localizedPriceString = "$0.99", localizedPrice = 0.99m } : null;

        public static bool Purchase(string id)
        {
            bool paid = Paid && products.ContainsKey(id);
            Debug.Log("[Purchasing] " + id + (paid ? ": paid" : ": not paid, the purchase fails"));
            return paid;
        }
    }
}
