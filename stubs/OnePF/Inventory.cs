// Stand-in for OpenIAB's Inventory: the queried skus (in US dollars; the store stand-in knows no prices) and the
// purchases the store still holds, from StoreLedger.
using System.Collections.Generic;

namespace OnePF
{
    public class Inventory
    {
        private readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();
        private readonly List<Purchase> purchases = new List<Purchase>();

        public Inventory(string[] skus, List<StoreLedger.Sale> owned)
        {
            foreach (string sku in skus) {
                details[sku] = new SkuDetails { Sku = sku, CurrencyCode = "USD", StoreCountry = "US", Price = "", PriceValue = "" };
            }
            foreach (StoreLedger.Sale sale in owned) {
                purchases.Add(sale.ToPurchase());
            }
        }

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
