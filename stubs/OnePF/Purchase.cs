// Stand-in for OpenIAB's Purchase: a store receipt.
using Newtonsoft.Json;

namespace OnePF
{
    public class Purchase
    {
        public string Sku { get; set; }
        public string OrderId { get; set; }
        public string Token { get; set; }
        public string DeveloperPayload { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
