// Stand-in for the OpenIAB billing plug-in: a store that takes no payment. Every purchase answers
// unpaid (purchaseFailedEvent) unless a test's own call marked its SKU paid with SetPaidForTest.
using System.Collections.Generic;

namespace OnePF
{
    public static class OpenIAB
    {
        public const int UnpaidErrorCode = 7;

        private static readonly HashSet<string> paidSkus = new HashSet<string>();
        private static int nextOrder;

        /// <summary>Only tests call this: the next purchases of the sku are taken as paid.</summary>
        public static void SetPaidForTest(string sku)
        {
            paidSkus.Add(sku);
        }

        public static void mapSku(string sku, string storeName, string storeSku)
        {
        }

        public static void init(Options options)
        {
            OpenIABEventManager.Raise(OpenIABEventManager.billingSupportedEvent);
        }

        public static void queryInventory()
        {
            queryInventory(new string[0]);
        }

        public static void queryInventory(string[] skus)
        {
            var handler = OpenIABEventManager.queryInventorySucceededEvent;
            if (handler != null) handler(new Inventory());
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!paidSkus.Contains(sku)) {
                var failed = OpenIABEventManager.purchaseFailedEvent;
                if (failed != null) failed(UnpaidErrorCode, "Payment was not made");
                return;
            }
            nextOrder++;
            var purchase = new Purchase { Sku = sku, OrderId = "stand-in-order-" + nextOrder, DeveloperPayload = developerPayload };
            purchase.Token = purchase.OrderId;
            var handler = OpenIABEventManager.purchaseSucceededEvent;
            if (handler != null) handler(purchase);
        }

        public static void purchaseSubscription(string sku, string developerPayload)
        {
            purchaseProduct(sku, developerPayload);
        }

        public static void consumeProduct(Purchase purchase)
        {
            var handler = OpenIABEventManager.consumePurchaseSucceededEvent;
            if (handler != null) handler(purchase);
        }

        public static void restoreTransactions()
        {
            OpenIABEventManager.Raise(OpenIABEventManager.restoreSucceededEvent);
        }

        public static void RefreshReceipt()
        {
        }

        public static string getPendingExternallyTriggeredPurchaseID()
        {
            return null;
        }

        public static void processPendingExternallyTriggeredPurchases()
        {
        }
    }
}
