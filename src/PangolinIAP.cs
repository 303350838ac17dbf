#if !THIRD_PARTY_IAP_ONLY
using UnityEngine;
using Network;
using com.torvinex.pangolin.config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using com.torvinex.logger;
using System.Diagnostics;
using com.torvinex.pangolin.commands;
using com.torvinex.network;
using com.torvinex.rpc;
using com.torvinex.unityui;
using OnePF;
using raksha;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.iap;
using com.torvinex.pangolin.model;
using JsonFx.Json;

public static class PangolinIAP
{
    private static bool alreadyInitialised = false;
    private static bool billingSupported = false;
    private static List<Purchase> purchasesAwaitingPriceInfo = new List<Purchase>();
    private static IIapPlatform iapPlatform = new IapPlatform();
    private static InAppPurchaseChestTemplate CurrentIAPC;

    public static void Initialise()
    {
        if (GameConfigHandler.Instance.Data.InAppPurchaseSkuDatabase
                .All(sku => string.IsNullOrEmpty(iapPlatform.GetPlatformSku(sku))))
        {
            return;
        }

        if (!alreadyInitialised)
        {
            alreadyInitialised = true;

            InitialiseStatic();

            InitialiseOpenIAB();

            App.Instance.Network.OnNetworkStateChanged += HandleNetworkStateChanged;
        }
        else
        {
            if (billingSupported && App.Instance.Network.State == NetworkManager.NetworkState.Connected)
            {
                QueryInventory();
            }
        }
    }

    private static void InitialiseStatic()
    {
        GetOrCreateStaticGameObject<OpenIABEventManager>("OpenIABEventManager");

        foreach (InAppPurchaseSkuTemplate sku in GameConfigHandler.Instance.Data.InAppPurchaseSkuDatabase)
        {
            string platformSku = iapPlatform.GetPlatformSku(sku);
            if (!string.IsNullOrEmpty(platformSku))
            {
                OpenIAB.mapSku(sku.id, iapPlatform.GetStoreId(), platformSku);
            }
        }


        OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;

        OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;

        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseDeferredEvent += OnPurchaseDeferredEvent;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;

        OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumeSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += OnConsumeFailedEvent;

        OpenIABEventManager.restoreFailedEvent += OnRestoreFailedEvent;
        OpenIABEventManager.transactionRestoredEvent += OnTransactionRestoredEvent;
        OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceededEvent;
    }

    private static void InitialiseOpenIAB()
    {
        Options options = new Options
                          {
                              simulateAskToBuyInSandbox = DeviceSettings.SimulateAskToBuyInSandbox,
                              storeKeys = new Dictionary<string, string>
                                          {
                                              { iapPlatform.GetStoreId(), iapPlatform.GetStorePublicKey() }
                                          },         
                              prefferedStoreNames = new string[] { iapPlatform.GetStoreId() },
                              availableStoreNames = new string[] { iapPlatform.GetStoreId() },
                              verifyMode = OptionsVerifyMode.VERIFY_SKIP,
                              storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
                          };
        OpenIAB.init(options);
    }

    private static void HandleNetworkStateChanged(NetworkManager.NetworkState networkState)
    {
        if (networkState == NetworkManager.NetworkState.Connected && billingSupported)
        {
            QueryInventory();
        }
    }

    private static T GetOrCreateStaticGameObject<T>(string name) where T : MonoBehaviour
    {
        var sceneObject = GameObject.Find("/" + name) ?? new GameObject("OpenIABEventManager");
        GameObject.DontDestroyOnLoad(sceneObject);
        sceneObject.hideFlags = HideFlags.DontSave;
        return sceneObject.AddMissingComponent<T>();
    }

    public static void ConsumeEverythingWithoutAnyReward()
    {
        OpenIAB.queryInventory();
        OpenIABEventManager.queryInventorySucceededEvent += ConsumeEverythingWithoutAnyReward_OnInventoryQueried;
        OpenIABEventManager.queryInventoryFailedEvent += ConsumeEverythingWithoutAnyReward_OnInventoryFailed;
    }

    private static void ConsumeEverythingWithoutAnyReward_OnInventoryQueried(Inventory inventory)
    {
        OpenIABEventManager.queryInventorySucceededEvent -= ConsumeEverythingWithoutAnyReward_OnInventoryQueried;
        OpenIABEventManager.queryInventoryFailedEvent -= ConsumeEverythingWithoutAnyReward_OnInventoryFailed;

        List<Purchase> purchases = inventory.GetAllPurchases();
        foreach (Purchase purchase in purchases)
        {
            OpenIAB_consumeProduct(purchase);
        }
    }

    private static void ConsumeEverythingWithoutAnyReward_OnInventoryFailed(string obj)
    {
        OpenIABEventManager.queryInventorySucceededEvent -= ConsumeEverythingWithoutAnyReward_OnInventoryQueried;
        OpenIABEventManager.queryInventoryFailedEvent -= ConsumeEverythingWithoutAnyReward_OnInventoryFailed;
    }

    private static void OnBillingSupportedEvent()
    {
        billingSupported = true;
        if (App.Instance.Network.State == NetworkManager.NetworkState.Connected)
        {
            QueryInventory();
        }
    }

    private static void QueryInventory()
    {
        string[] skus = GameConfigHandler.Instance.Data
            .InAppPurchaseSkuDatabase.Where(skuConfig => !string.IsNullOrEmpty(iapPlatform.GetPlatformSku(skuConfig)))
            .Select(skuConfig => skuConfig.id)
            .ToArray();

        OpenIAB.queryInventory(skus);
    }

    private static void OnBillingNotSupportedEvent(string errorMessage)
    {
        billingSupported = false;
    }


    public static event Action PricesUpdated;

    private static void OnQueryInventorySucceededEvent(Inventory inventory)
    {
        foreach (InAppPurchaseSkuTemplate skuConfig in GameConfigHandler.Instance.Data.InAppPurchaseSkuDatabase)
        {

            bool hasDetails = inventory.HasDetails(skuConfig.id);
            if (hasDetails)
            {
                var skuDetails = inventory.GetSkuDetails(skuConfig.id);
                Prices[skuConfig.id] = skuDetails;
            }
        }


        List<Purchase> purchases = inventory.GetAllPurchases();
        foreach (Purchase purchase in purchases)
        {
            Consume(purchase, true, false);
            Purchase awating = purchasesAwaitingPriceInfo.Find(p => p.OrderId == purchase.OrderId);
            if (awating != null)
            {
                purchasesAwaitingPriceInfo.Remove(awating);
            }
        }

        foreach (var purchase in purchasesAwaitingPriceInfo)
        {
            Consume(purchase, true, false);
        }
        purchasesAwaitingPriceInfo.Clear();

        if (PricesUpdated != null)
            PricesUpdated();
    }

    private static void OnQueryInventoryFailedEvent(string errorMessage)
    {
    }

    public static string GetDeveloperPayload(this InAppPurchaseChestTemplate iapChest)
    {
        return App.Instance.Profile.ServerClide;
    }
    private static Dictionary<string, SkuDetails> Prices = new Dictionary<string, SkuDetails>();

    public static string GetPriceStr(this InAppPurchaseSkuTemplate sku)
    {
        string priceStr = null;
        SkuDetails skuDetails;
        if (Prices.TryGetValue(sku.id, out skuDetails))
        {
            priceStr = skuDetails.Price;
        }
        if (string.IsNullOrEmpty(priceStr))
        {
            priceStr = "$" + ((float)sku.nominalUsdCentsValue / 100).ToString("N2");
        }
        return priceStr;
    }

    private static SkuDetails GetPrice(Purchase purchase)
    {
        SkuDetails skuDetails;
        if (!Prices.TryGetValue(purchase.Sku, out skuDetails))
        {
            InAppPurchaseSkuTemplate skuTemplate = GetSkuTemplateByStoreSku(purchase.Sku);
            if (skuTemplate != null)
            {
                Prices.TryGetValue(skuTemplate.id, out skuDetails);
            }
        }
        return skuDetails;
    }

    public static SkuDetails GetSkuDetails(InAppPurchaseChestTemplate iapChest)
    {
        SkuDetails skuDetails = null;
        Prices.TryGetValue(iapChest.sku_id, out skuDetails);

        return skuDetails;
    }

    private static InAppPurchaseSkuTemplate GetSkuTemplateByStoreSku(string skuId)
    {
        return GameConfigHandler.Instance.Data.InAppPurchaseSkuDatabase
            .FirstOrDefault(config => iapPlatform.GetPlatformSku(config) == skuId);
    }

    public static void TriggerExternalPurchasesIfNecessary()
    {
        if (FeatureFlags.ExternalPromotedIAP)
        {
            string proSKU = OpenIAB.getPendingExternallyTriggeredPurchaseID();
            if (!String.IsNullOrEmpty(proSKU))
            {
                List<ShopItemTemplate> shopItems = App.Instance.Profile.Shop.GetActiveShopItems().ToList();
                List<ShopItemTemplate> promoItems = shopItems.FindAll(template => template.IapChest != null && template.IapChest.Any(chestTemplate =>
                    chestTemplate.sku != null && ((Application.platform == RuntimePlatform.IPhonePlayer && chestTemplate.sku.appStoreSku == proSKU) || (Application.platform == RuntimePlatform.Android && chestTemplate.sku.googlePlaySku == proSKU))));
                if (promoItems != null && promoItems.Count != 0 && promoItems.Count == 1 && promoItems[0].IsPromotedIAP)
                {
                    App.Instance.Profile.BuyShopItem(promoItems[0], OpTypes.Real, "ExternalPurchase", true);
                }
            }
        }
    }

    public static void StartPurchase(InAppPurchaseChestTemplate iapChest, string trafficSource, ShopItemTemplate sourceShopItem = null, bool triggeredExternally = false)
    {
        App.Instance.StartCoroutine(StartPurchaseTask(iapChest, trafficSource, sourceShopItem, triggeredExternally));
    }

    private static DateTime lastStartPurchaseTime = new DateTime(0);

    public static IEnumerator StartPurchaseTask(InAppPurchaseChestTemplate iapChest, string trafficSource, ShopItemTemplate sourceShopItem = null, bool triggeredExternally = false)
    {
        DateTime now = DateTime.Now;
        if ((now - lastStartPurchaseTime).TotalSeconds < 2)
        {
            yield break;
        }
        lastStartPurchaseTime = now;

        if (!Application.isEditor && !billingSupported)
        {
            BasicDialog.Show(App.Instance.CoroutineRunner, Lang.Tran("iap-not-supported",
                "Sorry, in app purchases are not supported"));
            yield break;
        }

        if (App.Instance.Network.State == NetworkManager.NetworkState.Disconnected)
        {
            yield return App.Instance.Network.TryConnectNow(3);
        }

        if (App.Instance.Network.State != NetworkManager.NetworkState.Connected)
        {
            HideTransition();
            BasicDialog.Show(App.Instance.CoroutineRunner, Lang.Tran("iap-not-connected",
                "Sorry, cannot connect to start in app purchase"));
            yield break;
        }

        CurrentIAPC = iapChest;

        if (iapChest.sku.isSubscription)
        {
            OpenIAB.purchaseSubscription(iapChest.sku_id, iapChest.GetDeveloperPayload());
        }
        else
        {
            OpenIAB.purchaseProduct(iapChest.sku_id, iapChest.GetDeveloperPayload());
        }

        if (triggeredExternally)
        {
            ProcessPendingExternallyTriggeredPurchases();
        }
    }

    private static void TrackStartPurchase(InAppPurchaseChestTemplate iapChest, string trafficSource)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>
                                                {
                                                    { "attributes:iap_crate_id", iapChest.id },
                                                    { "attributes:iap_sku", iapChest.sku_id },
                                                };

        if (!string.IsNullOrEmpty(trafficSource))
        {
            parameters["attributes:iap_traffic_source"] = trafficSource;
        }

        InAppPurchaseSkuTemplate skuTemplate = iapChest.sku;
        if (skuTemplate != null)
        {
            parameters["attributes:iap_usd_cents"] = (skuTemplate.nominalUsdCentsValue).ToString();
        }

        SkuDetails skuDetails;
        if (Prices.TryGetValue(iapChest.sku_id, out skuDetails))
        {
            parameters["attributes:iap_local_paid"] = skuDetails.GetPriceValue();
            parameters["attributes:iap_local_currency"] = skuDetails.CurrencyCode;
        }


        PangolinAnalytics.AddClientParameters(parameters);
        PangolinAnalytics.AddApplicationParameters(parameters);
    }

    private static InAppPurchaseChestTemplate purchaseInProgress = null;

    [Conditional("NOT_FULL_RELEASE")]
    private static void FakeConsume(InAppPurchaseChestTemplate bundle)
    {
    }

    private static void OnPurchaseSucceededEvent(Purchase purchase)
    {
        HideTransition();

        if (DeviceSettings.IAP_ErrorBeforeServerConsumes)
        {
            throw new Exception("IAP - feature flag requested to simulate an error after purchase");
        }

        OpenIAB.consumeProduct(purchase);

        PlayerProfile profile = App.Instance.Profile;

        InAppPurchaseChestTemplate chestTemplate = CurrentIAPC;
        if (chestTemplate != null)
        {
            if (chestTemplate.increaseStatOnSuccess != StatType.None)
            {
                profile.Stats.Add(chestTemplate.increaseStatOnSuccess, 1, null);
            }
        }

        InAppPurchaseSkuTemplate skuTemplate =
            GameConfigHandler.Instance.Data.GetInAppPurchaseSkuDatabaseById(CurrentIAPC.sku_id);

        if (skuTemplate != null)
        {
            int usdCentsValue = skuTemplate.nominalUsdCentsValue;
            profile.Stats.Add(StatType.IAPSpend, usdCentsValue, null);
            profile.Stats.Add(StatType.IAPCount, 1, null);
            profile.Stats.Set(StatType.MeanIAPSpend,
                    profile.Stats.Get(StatType.IAPSpend, StatScopeType.Global) /
                    profile.Stats.Get(StatType.IAPCount, StatScopeType.Global), null, false);
            if (usdCentsValue > profile.Stats.Get(StatType.IAPBestSpend, StatScopeType.Global))
            {
                profile.Stats.Set(StatType.IAPBestSpend, usdCentsValue, null, false);
            }
        }
        
        profile.EventBus.Fire(new PurchaseConsumedEvent
                              {
                                  chestId = CurrentIAPC.chest_id,
                                  skuId = CurrentIAPC.sku_id,
                                  shopItemId = CurrentIAPC.id,
                              });

        // giving server rewards
        profile.ApplyServerRewards(chestTemplate.chest.Rewards);
        profile.EventBus.Fire<ServerRewardClaimCompleteEvent>(new ServerRewardClaimCompleteEvent
                                                              {
                                                                  Rewards = chestTemplate.chest.Rewards,
                                                                  UserInitiated = false
                                                              });
    }

    private static void OnPurchaseDeferredEvent(Purchase purchase)
    {
        HideTransition();
        BasicDialog.AppendSequence(Lang.Tran("iap-deferred-body", "Waiting for approval for the transaction."));

        Dictionary<string, object> parameters = new Dictionary<string, object>
                                                {
                                                    { "attributes:iap_sku", purchase.Sku },
                                                };

        if (purchase != null && !string.IsNullOrEmpty(purchase.OrderId))
        {
            parameters["attributes:iap_order_id"] = purchase.OrderId;
        }

        PangolinAnalytics.AddClientParameters(parameters);
        PangolinAnalytics.AddApplicationParameters(parameters);
    }

    private static void OnPurchaseFailedEvent(int errorCode, string errorMessage)
    {
        HideTransition();

        if (!OpenIABEventManager.IsPurchaseErrorCodeCancel(errorCode))
        {
            BasicDialog.AppendSequence(Lang.Tran("iap-failed-body", "error", errorMessage, "Purchase failed. Don't worry, you have not been charged!"));
        }
    }


    private static void Consume(Purchase purchase, bool retryPermitted, bool userInitiated)
    {
        App.Instance.StartCoroutine(Consume_Sequence(purchase, retryPermitted, userInitiated));
    }
   
    private static IEnumerator Consume_Sequence(Purchase purchase, bool retryPermitted, bool userInitiated)
    {
        if (purchase == null)
        {
            HideTransition();
            yield break;
        }

        InAppPurchaseSkuTemplate skuTemplate = GameConfigHandler.Instance.Data.GetInAppPurchaseSkuDatabaseById(purchase.Sku);
        if (skuTemplate == null)
        {
            skuTemplate = GetSkuTemplateByStoreSku(purchase.Sku);
        }

        if (skuTemplate != null && skuTemplate.isSubscription)
        {
            ReceiptDecoderJob decodeJob = new ReceiptDecoderJob(purchase.Token);
            yield return decodeJob.RunDecode();

            var receipt = decodeJob.iapReceipts == null ? null : decodeJob.iapReceipts.Find(ir => ir.transactionId == purchase.OrderId);

            if (receipt != null && receipt.cancellationDate.HasValue && receipt.cancellationDate.Value <= DateTime.UtcNow)
            {
                App.Instance.Profile.Subscriptions.RemoveSubscriptions(sub => sub.orderId == purchase.OrderId);
                yield break;
            }

            bool subscriptionAlreadyActive = App.Instance.Profile.Subscriptions.DoesSubscriptionExist(purchase.OrderId);

            if (subscriptionAlreadyActive)
            {
                yield break;
            }
        }

        var price = GetPrice(purchase);
        if (price == null)
        {
            if (purchasesAwaitingPriceInfo.Find(p => p.OrderId == purchase.OrderId) == null)
            {
                purchasesAwaitingPriceInfo.Add(purchase);
            }

            HideTransition();
            yield break;
        }
        ConsumePurchaseResp consumePurchaseResp = null;
        ConsumePurchaseCommand cmd = new ConsumePurchaseCommand(
            iapPlatform.GetStoreType(),
            price.CurrencyCode,
            price.GetPriceValue(),
            price.StoreCountry,
            purchase.Serialize(),
            response =>
            {
                if (response != null)
                {
                    consumePurchaseResp = response;
                }
            });
        yield return App.Instance.StartCoroutine(RunCommand(cmd, GameConfigHandler.Instance.Data.NetworkConfig.ConsumePurchaseTimeout));

        if (cmd.CallStatus == null || cmd.CallStatus.Status == NetworkCallStatus.Cancelled)
        {
            HideTransition();
            yield break;
        }

        //WARNING we are working with a snapshot, can change once server reward is aplied.
        bool gotAnyServerRewards = consumePurchaseResp != null && consumePurchaseResp.rewards != null && consumePurchaseResp.rewards.Length > 0;

        var profileEventBus = App.Instance.Profile.EventBus;

        if (gotAnyServerRewards)
        {
            profileEventBus.AddOneShotListener<ServerRewardClaimCompleteEvent>(e =>
                                                                               {
                                                                                   HideTransition();
                                                                               });
            profileEventBus.Fire(new ServerRewardClaimStartEvent
                                 {
                                     Rewards = consumePurchaseResp.rewards,
                                     UserInitiated = userInitiated
                                 });
        }
        else
        {
            HideTransition();
        }

        if (consumePurchaseResp != null && consumePurchaseResp.consumedPurchaseResults != null && consumePurchaseResp.consumedPurchaseResults.Length > 0)
        {
            //if we got a consumePurchaseResp with some results on it, we take it as a trustable comunication with the server and proceed accordingly

            bool retry = false;
            foreach (ConsumePurchaseResult purchaseResult in consumePurchaseResp.consumedPurchaseResults)
            {
                retry |= purchaseResult.retry;
            }

            bool forceRetryForAdHoc = DeviceSettings.IAP_ConsumePurchaseAlwaysRetry || DeviceSettings.IAP_ConsumePurchaseRetryOnce;
            DeviceSettings.IAP_ConsumePurchaseRetryOnce.Value = false;

            if (retry || forceRetryForAdHoc)
            {
                if (retryPermitted)
                {
                    Consume(purchase, false, userInitiated);
                }
                else
                {
                    BasicDialog.AppendSequence(Lang.Tran("iap-consume-failed", "Consume purchase failed"));
                }
            }
            else
            {
                foreach (ConsumePurchaseResult purchaseResult in consumePurchaseResp.consumedPurchaseResults)
                {
                    //A subscription will get managed by the subscription manager
                    if (skuTemplate != null && purchaseResult.skuId == skuTemplate.id && skuTemplate.isSubscription)
                    {
                        continue;
                    }

                    consumePurchase(purchaseResult, purchase);
                }

                if (price != null)
                {
                    App.Instance.Profile.Stats.AddToPurchaseDayStat(skuTemplate.nominalUsdCentsValue);
                }


                if ((skuTemplate == null || !skuTemplate.isSubscription) && gotAnyServerRewards)
                {
                    OpenIAB_consumeProduct(purchase);
                }
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string body = Lang.Tran("iap-emptyreceipt-body",
                "The receipt for your purchase does not appear to be current, should we refresh it or ignore it?");
            bool closeCurrentSequence = false;
            var buttons = new[]
                          {
                              new BasicDialog.Button
                              {
                                  Text = Lang.Tran("button-receipt-refresh", "Refresh"),
                                  Action = OpenIAB.RefreshReceipt,
                                  IsClose = true
                              },
                              new BasicDialog.Button
                              {
                                  Text = Lang.Tran("button-receipt-ignore", "Ignore"),
                                  IsClose = true
                              }
                          };

            BasicDialog.AppendSequence(body, closeCurrentSequence, buttons);
        }
        else
        {
            //Other platforms are not included in the purchaseResponse, unclear how to act.
            BasicDialog.AppendSequence(Lang.Tran("iap-consume-failed", "Consume purchase failed"));
        }
    }

    private static IEnumerator RunCommand<ReqType, RespType>(AbstractRpcCommand<ReqType, RespType> cmd, int timeoutMs)
        where ReqType : ProtoItem, new()
        where RespType : ProtoItem, new()
    {
        App.Instance.Network.EnqueueRequest(cmd);
        App.Instance.Network.ForceFlushAllPending();
        DateTime timeoutAt = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        while (cmd.CallStatus == null || cmd.CallStatus.Status == NetworkCallStatus.Scheduled || cmd.CallStatus.Status == NetworkCallStatus.Running)
        {
            if (DateTime.UtcNow >= timeoutAt)
            {
                if (cmd.CallStatus != null)
                {
                    cmd.CallStatus.Cancel();
                }
                yield break;
            }
            yield return null;
        }
    }

    private static bool consumePurchase(ConsumePurchaseResult purchaseResult, Purchase purchase)
    {
        bool retry = false;

        if (purchaseResult != null)
        {
            switch (purchaseResult.result)
            {
                case PurchaseResult.Accepted:
                    {
                        PlayerProfile profile = App.Instance.Profile;
                        var bundle = ArrayUtils.Find(GameConfigHandler.Instance.Data.InAppPurchaseChestDatabase,
                                iapc => iapc.chest_id == purchaseResult.inAppPurchaseChestId && iapc.sku_id == purchaseResult.skuId);
                        if (bundle != null)
                        {
                            if (bundle.increaseStatOnSuccess != StatType.None)
                            {
                                profile.Stats.Add(bundle.increaseStatOnSuccess, 1, null);
                            }                            
                        }

                        InAppPurchaseSkuTemplate skuTemplate =
                            GameConfigHandler.Instance.Data.GetInAppPurchaseSkuDatabaseById(purchaseResult.skuId);

                        if (skuTemplate != null)
                        {
                            int usdCentsValue = skuTemplate.nominalUsdCentsValue;
                            profile.Stats.Add(StatType.IAPSpend, usdCentsValue, null);
                            profile.Stats.Add(StatType.IAPCount, 1, null);
                            profile.Stats.Set(StatType.MeanIAPSpend,
                                    profile.Stats.Get(StatType.IAPSpend, StatScopeType.Global) /
                                    profile.Stats.Get(StatType.IAPCount, StatScopeType.Global), null, false);
                            if (usdCentsValue >
                                    profile.Stats.Get(StatType.IAPBestSpend, StatScopeType.Global))
                            {
                                profile.Stats.Set(StatType.IAPBestSpend, usdCentsValue, null, false);
                            }
                        }

                        profile.EventBus.Fire(new PurchaseConsumedEvent
                                              {
                                                  chestId = purchaseResult.inAppPurchaseChestId,
                                                  skuId = purchaseResult.skuId,
                                                  shopItemId = purchaseResult.shopItemId
                                              });

                        TrackConsumeEvent(purchaseResult, purchase);

                        break;
                    }

                case PurchaseResult.NotAccepted:
                    if (purchaseResult.retry)
                    {
                        retry = true;
                    }
                    else
                    {
                        BasicDialog.AppendSequence(Lang.Tran("iap-rejected-body",
                          "Transaction rejected. If you think this is a problem please contact support."));
                    }
                    break;
                case PurchaseResult.AlreadyConsumed:
                    if (purchase != null)
                    {
                        OpenIAB_consumeProduct(purchase);
                    }
                    break;
                default:
                    break;
            }
        }
        return retry;
    }

    private static void OpenIAB_consumeProduct(Purchase purchase)
    {
        OpenIAB.consumeProduct(purchase);
    }

    private static void TrackConsumeEvent(ConsumePurchaseResult purchaseResult, Purchase purchase)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>
                                                {
                                                    { "attributes:iap_sku", purchaseResult.skuId }
                                                };

        InAppPurchaseSkuTemplate skuTemplate = GameConfigHandler.Instance.Data.GetInAppPurchaseSkuDatabaseById(purchaseResult.skuId);
        SkuDetails skuDetails = null;
        if (skuTemplate != null)
        {
            parameters["attributes:iap_usd_cents"] = skuTemplate.nominalUsdCentsValue.ToString();
            if (Prices.TryGetValue(skuTemplate.id, out skuDetails))
            {
                parameters["attributes:iap_local_paid"] = skuDetails.GetPriceValue();
                parameters["attributes:iap_local_currency"] = skuDetails.CurrencyCode;
            }
        }
        if (!string.IsNullOrEmpty(purchaseResult.inAppPurchaseChestId))
        {
            parameters["attributes:iap_crate_id"] = purchaseResult.inAppPurchaseChestId;
        }
        if (!string.IsNullOrEmpty(purchaseResult.transactionId))
        {
            parameters["attributes:iap_order_id"] = purchaseResult.transactionId;
        }

        PangolinAnalytics.AddClientParameters(parameters);
        PangolinAnalytics.AddApplicationParameters(parameters);

        if (Application.platform == RuntimePlatform.Android && purchase!=null && !string.IsNullOrEmpty(purchase.Token))
        {
            parameters["attributes:iap_purchase_token"] = purchase.Token;
        }

        if (App.Instance.Profile.Stats.Get(StatType.IAPCount, StatScopeType.Global) == 1)
        {
            AppsFlyerUtils.TrackFirstPayment(purchase.Sku);
        }

        Dictionary<string, string> payload = new Dictionary<string, string>
                                             {
                                                 { "af_quantity", "1" }
                                             };

        if (skuDetails != null)
        {
            payload.Add("af_currency", skuDetails.CurrencyCode);
            payload.Add("af_revenue", skuDetails.GetPriceValue());
        }
        else if (skuTemplate != null)
        {
            payload.Add("af_currency", "USD");
            payload.Add("af_revenue", (skuTemplate.nominalUsdCentsValue / 100f).ToString("F2"));
        }

        AppsFlyerUtils.TrackPayment(payload);
    }

    private static void OnConsumeSucceededEvent(Purchase purchase)
    {
    }

    private static void OnConsumeFailedEvent(string errorMessage)
    {
    }

    private static void OnRestoreFailedEvent(string errorMessage)
    {
        HideTransition();
    }

    private static void OnRestoreSucceededEvent()
    {
        QueryInventory();
        HideTransition();
    }

    private static void OnTransactionRestoredEvent(Purchase payload)
    {
    }

    private static SAUITransitionLock transitionLock;

    private static void ShowTransition()
    {
        HideTransition();
        transitionLock = App.Instance.RootUI.ShowRandomTransition();
    }

    private static void HideTransition()
    {
        if (transitionLock != null)
        {
            transitionLock.Release();
            transitionLock = null;
        }
    }

    public static void RestorePurchases()
    {
        ShowTransition();
        OpenIAB.restoreTransactions();
    }


    // Error: {
    //      "SKProductsRequestFailure" : true,
    //      "error" : "Storekit error. Code: 3 Description: Unknown error"
    // }
    // Error: {
    //      "TransactionFailure" : true,
    //      "transactionIdentifier" : "0000000000000000",
    //      "transactionState" : "SKPaymentTransactionStateFailed",
    //      "productIdentifier" : "pangolins_shop_2",
    //      "error" : "Storekit error. Code: 0 Description: Error Domain=SKErrorDomain Code=0 \"Cannot connect to iTunes Store\" UserInfo={NSLocalizedDescription=Cannot connect to iTunes Store}"
    // }
    private static void OnAppStorePaymentForProductError(string json)
    {
        object error = "Missing";

        try
        {
            Dictionary<string, object> dictionary = JsonReader.Deserialize<Dictionary<string, object>>(json);
            if (dictionary == null || !dictionary.TryGetValue("error", out error))
            {
                error = "Missing";
            }
        }
        catch (Exception)
        {
        }
    }

    private static void OnProcessPendingAppStorePurchases(string json)
    {
    }

    private static void OnProcessPendingAppStorePurchasesError()
    {
    }

    public static void ProcessPendingExternallyTriggeredPurchases()
    {
        OpenIAB.processPendingExternallyTriggeredPurchases();
    }
}
#endif
