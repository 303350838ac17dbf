// Stand-in for OpenIAB's SkuDetails: a store price.
namespace OnePF
{
    public class SkuDetails
    {
        public string Sku { get; set; }
        public string Price { get; set; }
        public string CurrencyCode { get; set; }
        public string StoreCountry { get; set; }
        public string PriceValue { get; set; }

        public string GetPriceValue()
        {
            return PriceValue;
        }
    }
}
