// Stand-in for the OpenIAB billing plug-in: a store that takes no payment. It records every sale in StoreLedger;
// a sale stays unpaid (purchaseDeferredEvent: waiting for payment, still owned) unless a test's own call marked its
// SKU paid with SetPaidForTest.

namespace OnePF
{
    public static class OpenIAB
    {
        /// <summary>Only tests call this: the sku's sales waiting for payment, and its next ones, are paid.</summary>
        public static void SetPaidForTest(string sku)
        {
            StoreLedger.MarkPaid(sku);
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
            if (handler != null) handler(new Inventory(skus, StoreLedger.Owned()));
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            StoreLedger.Sale sale = StoreLedger.Sell(sku, developerPayload);
            var handler = sale.Paid ? OpenIABEventManager.purchaseSucceededEvent : OpenIABEventManager.purchaseDeferredEvent;
            if (handler != null) handler(sale.ToPurchase());
        }

        public static void purchaseSubscription(string sku, string developerPayload)
        {
            purchaseProduct(sku, developerPayload);
        }

        public static void consumeProduct(Purchase purchase)
        {
            StoreLedger.Consume(purchase.OrderId);
            var handler = OpenIABEventManager.consumePurchaseSucceededEvent;
            if (handler != null) handler(purchase);
        }

        /// <summary>Restores the sales the store holds as paid and not consumed, then reports the restore done.</summary>
        public static void restoreTransactions()
        {
            var paid = StoreLedger.Owned().FindAll(s => s.Paid);
            UnityEngine.Debug.Log("OpenIAB: restoring " + paid.Count + " paid purchase(s)");
            foreach (StoreLedger.Sale sale in paid)
            {
                var handler = OpenIABEventManager.transactionRestoredEvent;
                if (handler != null) handler(sale.ToPurchase());
            }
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
