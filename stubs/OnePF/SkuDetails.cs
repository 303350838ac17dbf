// Stand-in for OpenIAB's SkuDetails: a store price.
using System.Globalization;

namespace OnePF
{
    public class SkuDetails
    {
        public string Sku { get; set; }
        public string Price { get; set; }
        public string CurrencyCode { get; set; }
        public string StoreCountry { get; set; }
        public string PriceValue { get; set; }

        public float GetPriceValue()
        {
            float value;
            return float.TryParse(PriceValue, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
        }
    }
}
