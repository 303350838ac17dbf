// Stand-in for the OpenIAB plug-in's event hub: the events the store stand-in raises.
using System;

namespace OnePF
{
    public class OpenIABEventManager : UnityEngine.MonoBehaviour
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<Inventory> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<Purchase> purchaseSucceededEvent;
        public static Action<Purchase> purchaseDeferredEvent;
        public static Action<int, string> purchaseFailedEvent;
        public static Action<Purchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;
        public static Action<string> restoreFailedEvent;
        public static Action<Purchase> transactionRestoredEvent;
        public static Action restoreSucceededEvent;

        public static bool IsPurchaseErrorCodeCancel(int errorCode)
        {
            return errorCode == 1;
        }

        internal static void Raise(Action handler)
        {
            if (handler != null) handler();
        }
    }
}
