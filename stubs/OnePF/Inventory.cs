// Stand-in for OpenIAB's Inventory: what the store stand-in knows; it lists no prices and no owned purchases.
using System.Collections.Generic;

namespace OnePF
{
    public class Inventory
    {
        private readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();
        private readonly List<Purchase> purchases = new List<Purchase>();

        public bool HasDetails(string sku)
        {
            return details.ContainsKey(sku);
        }

        public SkuDetails GetSkuDetails(string sku)
        {
            SkuDetails result;
            details.TryGetValue(sku, out result);
            return result;
        }

        public List<Purchase> GetAllPurchases()
        {
            return new List<Purchase>(purchases);
        }
    }
}
