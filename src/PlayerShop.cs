/*
 * Runs the player's rotating shop offers. Timed items are picked by weight from the config to fill
 * display slots once a cooldown ends, and they expire, advance to their next chest or are marked
 * bought when a purchase event arrives. RefreshShop is the main pass: expiry, then activation,
 * then new-offer detection, then the repeated special-offer notification. The state is held in
 * per-item records keyed by template id, plus the cooldown start and the notification time; these
 * go in and out of the profile through PopulateFromTO/PopulateToTO. The ids of the last-seen
 * special offers live in a separate JSON file. The constructor subscribes to
 * PurchaseConsumedEvent, and Dispose unsubscribes.
 */
using pangolin.Utility;
using com.torvinex.pangolin;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using JsonFx.Json;
using Logic.Requirements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class PlayerShop : IProfileComponent, IDisposable
{
  public const string PlayerShopLogChannel = "PlayerShop";
  /// <summary>
  /// Appended directly to Application.persistentDataPath, so the leading slash acts as the path
  /// separator.
  /// </summary>
  public static string PlayerShopCacheFilename = "/PlayerShop.json";
  /// <summary>
  /// The cooldown ends this many configured seconds after this start; the default value (MinValue)
  /// means the cooldown is already over.
  /// </summary>
  private DateTime shopCooldownStart;
  private DateTime nextOfferNotification;
  private bool nextOfferNotificationShouldBeShown;
  private PlayerProfile profile;
  private Dictionary<string, ShopItemRecordTO> shopItemRecords = new Dictionary<string, ShopItemRecordTO>();
  /// <summary>
  /// Ids of the special offers that were active at the last detected change. They are stored in the
  /// cache file, not the profile, and compared against to decide whether an offer is new.
  /// </summary>
  private List<string> lastSeenShopTemplateIds = new List<string>();
  /// <summary>
  /// When set, replaces the configured cooldown in seconds; an override of 0 removes the cooldown
  /// entirely.
  /// </summary>
  private int? cooldownOverride;
  /// <summary>
  /// Static scratch list shared by every instance, used by CheckShopForNewItems to avoid allocating
  /// and cleared after each use.
  /// </summary>
  private static readonly List<ShopItemTemplate> tempActiveShopItems = new List<ShopItemTemplate>();
  private static List<DateTimeRequirement> TempDateTimeRequirementHelperList = new List<DateTimeRequirement>();

  public PlayerShop(PlayerProfile profile)
  {
    this.profile = profile;
    profile.EventBus.AddListener<PurchaseConsumedEvent>(new Action<PurchaseConsumedEvent>(HandlePurchaseConsumedEvent), (GameObject) null);
  }

  public Dictionary<string, ShopItemRecordTO>.ValueCollection ShopItemRecords
  {
    get
    {
      return shopItemRecords.Values;
    }
  }

  public bool NewOffersAvailable { get; private set; }

  public void Dispose()
  {
    profile.EventBus.RemoveListener<PurchaseConsumedEvent>(new Action<PurchaseConsumedEvent>(HandlePurchaseConsumedEvent));
  }

  /// <summary>
  /// Only the first record whose current IAP chest matches both the chest id and the sku id is
  /// affected. The loop breaks because RefreshShop can remove entries from shopItemRecords, and
  /// further enumeration of Values would then throw. Purchase stats are recorded whether or not a
  /// record matched.
  /// </summary>
  private void HandlePurchaseConsumedEvent(PurchaseConsumedEvent @event)
  {
    foreach (ShopItemRecordTO shopItemRecordTo in shopItemRecords.Values)
    {
      InAppPurchaseChestTemplate currentIapChest = shopItemRecordTo.GetCurrentIapChest();
      if (currentIapChest != null && string.Equals(@event.chestId, currentIapChest.chest_id, StringComparison.Ordinal) && string.Equals(@event.skuId, currentIapChest.sku_id, StringComparison.Ordinal))
      {
        // The record is kept but IsShopItemActive treats it as inactive, so it no longer fills a
        // display slot.
        shopItemRecordTo.removedBecausePurchased = true;
        EnsureCooldownStarted();
        profile.EventBus.Fire<ShopItemRemovedEvent>(new ShopItemRemovedEvent()
        {
          shopItemId = shopItemRecordTo.shopItemId
        });
        profile.MarkDirty();
        RefreshShop();
        break;
      }
    }
    if (!string.IsNullOrEmpty(@event.shopItemId))
      App.Instance.Profile.Stats.RecordPurchase(@event.shopItemId, PurchaseRecordType.ShopItemId);
    if (string.IsNullOrEmpty(@event.chestId))
      return;
    App.Instance.Profile.Stats.RecordPurchase(@event.chestId, PurchaseRecordType.IAPChestId);
  }

  public void RefreshShop()
  {
    // Expiry runs first so that freed slots and any newly started cooldown are visible to
    // activation. Activation runs before detection so that freshly activated special offers are
    // flagged as new in the same pass.
    HandleExpiredItems();
    ActivateNewItems();
    CheckShopForNewItems();
    CheckForRepeatedSpecialOfferNotification();
  }

  public void PlayerHasSeenOffer()
  {
    NewOffersAvailable = false;
  }

  public void SetCooldownOverride(int? seconds)
  {
    cooldownOverride = seconds;
  }

  private void CheckForRepeatedSpecialOfferNotification()
  {
    // Acts only after a time was armed with SetNextOfferNotificationTime and has passed. The flag
    // is cleared only when a special offer is active, so otherwise the check repeats on later
    // refreshes.
    if (!nextOfferNotificationShouldBeShown || DateTime.UtcNow < nextOfferNotification)
      return;
    bool hasSpecialOffer = false;
    List<ShopItemTemplate> activeShopItems = GetActiveShopItems().ToList<ShopItemTemplate>();
    foreach (ShopItemTemplate shopItemTemplate in activeShopItems)
    {
      if (shopItemTemplate.IsSpecialOffer)
      {
        hasSpecialOffer = true;
        break;
      }
    }
    if (!hasSpecialOffer)
      return;
    nextOfferNotificationShouldBeShown = false;
    NewOffersAvailable = true;
    profile.MarkDirty();
    profile.EventBus.Fire<ShopItemNotificationUpdate>(new ShopItemNotificationUpdate());
  }

  private int GetTimeLimitedBundleCooldown()
  {
    int? nullable = cooldownOverride;
    if (nullable.HasValue)
      return cooldownOverride.Value;
    return GameConfigHandler.Instance.Data.ShopConfig.TimeLimitedBundleCooldown;
  }

  private void ActivateNewItems()
  {
    ShopConfig shopConfig = GameConfigHandler.Instance.Data.ShopConfig;
    if (shopConfig == null || DateTime.UtcNow < GetShopCooldownFinish())
      return;
    // Example: a display amount of 3 with 1 timed item active gives 2 activation attempts. Each
    // attempt excludes items already active, so a template that passes its checks is not picked
    // twice.
    int freeSlots = shopConfig.TimeLimitedBundleDisplayAmount - CountActiveTimedShopItems();
    if (freeSlots <= 0)
      return;
    bool activated = false;
    for (int index = 0; index < freeSlots; ++index)
      activated |= TryActivateItem();
    if (!activated)
      return;
    profile.MarkDirty();
  }

  public DateTime GetShopCooldownFinish()
  {
    // Example: a start of 12:00:00 with a cooldown of 3600 finishes at 13:00:00.
    return shopCooldownStart.AddSeconds(GetTimeLimitedBundleCooldown());
  }

  public void SetNextOfferNotificationTime(DateTime time)
  {
    // Setting the same time again neither re-arms the notification nor marks the profile dirty.
    if (nextOfferNotification == time)
      return;
    nextOfferNotification = time;
    nextOfferNotificationShouldBeShown = true;
    profile.MarkDirty();
  }

  public void ResetNextOfferNotificationTime()
  {
    if (!nextOfferNotificationShouldBeShown)
      return;
    nextOfferNotification = DateTime.MinValue;
    nextOfferNotificationShouldBeShown = false;
    profile.MarkDirty();
  }

  private void CheckShopForNewItems()
  {
    GetActiveShopItems(tempActiveShopItems);
    foreach (ShopItemTemplate shopItemTemplate in tempActiveShopItems)
    {
      // One unseen special offer is enough. It raises the new-offers flag and snapshots the ids of
      // every current special offer, so those same offers won't trigger again until the set
      // changes.
      if (IsShopItemActiveAndValid(shopItemTemplate) && shopItemTemplate.IsSpecialOffer && !lastSeenShopTemplateIds.Contains(shopItemTemplate.Id))
      {
        NewOffersAvailable = true;
        SaveShopState(tempActiveShopItems);
        break;
      }
    }
    // Cleared so that the shared static list keeps no templates between calls.
    tempActiveShopItems.Clear();
  }

  private void SaveShopState(List<ShopItemTemplate> templates)
  {
    lastSeenShopTemplateIds.Clear();
    foreach (ShopItemTemplate shopItemTemplate in templates)
    {
      if (shopItemTemplate.IsSpecialOffer)
        lastSeenShopTemplateIds.Add(shopItemTemplate.Id);
    }
  }

  private bool TryActivateItem()
  {
    // Candidates must be visible, timed (Duration > 0) and not already active, and one is chosen
    // by Weighting. A null choice, meaning nothing was eligible, returns false.
    ShopItemTemplate shopItemTemplate = GameSessionModel.SelectWeighted(GameConfigHandler.Instance.Data.ShopItems.Where(si => Requirements.AreValid(si.VisibleRequirement, profile, si) && si.Duration > 0 && !IsShopItemActive(si)), template => template.Weighting);
    bool found = shopItemTemplate != null;
    if (found)
      ActivateItem(shopItemTemplate);
    return found;
  }

  private void ActivateItem(ShopItemTemplate template)
  {
    // The record keyed by the template id gets a fresh show time and a cleared purchase flag,
    // which restarts its Duration countdown.
    ShopItemRecordTO shopItemRecordTo = shopItemRecords.Ensure(template.Id);
    shopItemRecordTo.showDate = DateTime.UtcNow.ToBinary();
    shopItemRecordTo.shopItemId = template.Id;
    shopItemRecordTo.removedBecausePurchased = false;
    NewOffersAvailable = true;
    PangolinAnalytics.TrackShopItemActivated(template);
    profile.EventBus.Fire<ShopItemActivatedEvent>(new ShopItemActivatedEvent()
    {
      shopItemId = template.Id
    });
  }

  /// <summary>
  /// Refreshes when the earliest record expiry has been reached, and refreshes again whenever the
  /// cooldown has finished.
  /// </summary>
  public void CheckShopUpdate()
  {
    if (DateTime.UtcNow >= GetNextExpiryTime())
      RefreshShop();
    if (DateTime.UtcNow < GetShopCooldownFinish())
      return;
    RefreshShop();
  }

  private void HandleExpiredItems()
  {
    // Iterates a snapshot array because records are removed from the dictionary inside the loop.
    foreach (KeyValuePair<string, ShopItemRecordTO> keyValuePair in shopItemRecords.ToArray<KeyValuePair<string, ShopItemRecordTO>>())
    {
      ShopItemTemplate shopItemById = GameConfigHandler.Instance.Data.GetShopItemById(keyValuePair.Key);
      if (shopItemById != null)
      {
        ShopItemRecordTO shopItemRecordTo = keyValuePair.Value;
        DateTime dateTime = DateTime.FromBinary(shopItemRecordTo.showDate);
        // Expiry needs a timed item whose show date is set. Records whose show date was reset to
        // the default value below are skipped, so they don't expire again until re-activated.
        if (shopItemById.Duration > 0 && dateTime > DateTime.MinValue && DateTime.UtcNow >= dateTime.AddSeconds((double) shopItemById.Duration))
        {
          // Items with several chests keep their record and move to the next chest. Example: with
          // 3 chests, chestIndex goes 0 to 1 to 2 and then stays at 2 because of the clamp. Items
          // with a single chest lose their record.
          if (shopItemById.IapChest.Length > 1)
          {
            shopItemRecordTo.showDate = new DateTime().ToBinary();
            shopItemRecordTo.chestIndex = Mathf.Clamp(shopItemRecordTo.chestIndex + 1, 0, shopItemById.IapChest.Length - 1);
          }
          else
            shopItemRecords.Remove(keyValuePair.Key);
          // Any expiry starts the cooldown before new items can fill the slot.
          EnsureCooldownStarted();
          profile.MarkDirty();
          profile.EventBus.Fire<ShopItemRemovedEvent>(new ShopItemRemovedEvent()
          {
            shopItemId = keyValuePair.Key
          });
        }
        // Independent of timing, an item whose visibility requirement no longer holds is dropped
        // and announced as removed.
        if (!Requirements.AreValid(shopItemById.VisibleRequirement, profile, shopItemById))
        {
          shopItemRecords.Remove(keyValuePair.Key);
          profile.MarkDirty();
          profile.EventBus.Fire<ShopItemRemovedEvent>(new ShopItemRemovedEvent()
          {
            shopItemId = keyValuePair.Key
          });
        }
      }
      else
      {
        // Records whose template is no longer in the config are discarded.
        shopItemRecords.Remove(keyValuePair.Key);
        profile.MarkDirty();
        profile.EventBus.Fire<ShopItemRemovedEvent>(new ShopItemRemovedEvent()
        {
          shopItemId = keyValuePair.Key
        });
      }
    }
  }

  private void EnsureCooldownStarted()
  {
    // Restarts only once the previous cooldown has finished, so several removals within one
    // cooldown do not extend it.
    if (DateTime.UtcNow >= GetShopCooldownFinish())
    {
      shopCooldownStart = DateTime.UtcNow;
    }
  }

  public void PopulateFromTO(UserProfileTO userProfile)
  {
    // Dates are stored in the profile as DateTime.ToBinary values.
    shopCooldownStart = DateTime.FromBinary(userProfile.ShopCooldownStart);
    nextOfferNotification = DateTime.FromBinary(userProfile.ShopNextOfferNotification);
    nextOfferNotificationShouldBeShown = userProfile.ShopNextOfferNotificationShown;
    // A fresh dictionary replaces the old one; if two records share an id, the later one wins.
    shopItemRecords = new Dictionary<string, ShopItemRecordTO>();
    foreach (ShopItemRecordTO shopItemRecordTo in userProfile.ShopItemRecords)
      shopItemRecords[shopItemRecordTo.shopItemId] = shopItemRecordTo;
    LoadShopCache();
  }

  private void LoadShopCache()
  {
    // Reset before reading, so a missing, empty or unreadable file leaves the list empty, and
    // every active special offer then counts as new at the next check. Read and parse errors are
    // swallowed.
    lastSeenShopTemplateIds = new List<string>();
    string path = Application.persistentDataPath + PlayerShopCacheFilename;
    try
    {
      if (!File.Exists(path))
        return;
      string json = File.ReadAllText(path);
      if (string.IsNullOrEmpty(json))
        return;
      lastSeenShopTemplateIds.AddRange(JsonReader.Deserialize<string[]>(json));
    }
    catch (Exception)
    {
    }
  }

  public void PopulateToTO(UserProfileTO userProfile)
  {
    userProfile.ShopNextOfferNotification = nextOfferNotification.ToBinary();
    userProfile.ShopNextOfferNotificationShown = nextOfferNotificationShouldBeShown;
    userProfile.ShopCooldownStart = shopCooldownStart.ToBinary();
    userProfile.ShopItemRecords = shopItemRecords.Values.ToArray<ShopItemRecordTO>();
    // Saving the profile also rewrites the last-seen cache file; write errors are ignored.
    SaveShopCache();
  }

  private void SaveShopCache()
  {
    try
    {
      File.WriteAllText(Application.persistentDataPath + PlayerShopCacheFilename, JsonWriter.Serialize(lastSeenShopTemplateIds));
    }
    catch (Exception)
    {
    }
  }

  public DateTime GetExpiryTime(ShopItemTemplate shopItem)
  {
    // Local time, which is what the date-time requirements are checked against below.
    DateTime now = DateTime.Now;
    ShopItemRecordTO shopItemRecordTo;
    // Items without a record have no expiry and return MinValue.
    if (!shopItemRecords.TryGetValue(shopItem.Id, out shopItemRecordTo))
      return DateTime.MinValue;
    TempDateTimeRequirementHelperList.Clear();
    Requirements.FindAllRequirementsOfType<DateTimeRequirement>(shopItem.VisibleRequirement, TempDateTimeRequirementHelperList);
    // When the visibility requirement contains date-time requirements, the expiry is the end date
    // of the first one that contains now. If none contains now, the result is MinValue, and the
    // record's show date is ignored.
    if (TempDateTimeRequirementHelperList.Count > 0)
    {
      for (int index = 0; index < TempDateTimeRequirementHelperList.Count; ++index)
      {
        DateTimeRequirement helperListRequirement = TempDateTimeRequirementHelperList[index];
        if (helperListRequirement.ContainsDate(now))
          return helperListRequirement.EndDate;
      }
      return DateTime.MinValue;
    }
    // Otherwise the expiry is the show date plus Duration seconds. Example: shown at 10:00 with
    // Duration 7200 gives 12:00.
    return DateTime.FromBinary(shopItemRecordTo.showDate) + TimeSpan.FromSeconds((double) shopItem.Duration);
  }

  public DateTime GetNextExpiryTime()
  {
    // With no records, the result is MaxValue, so the expiry branch of CheckShopUpdate never
    // fires.
    if (shopItemRecords == null || shopItemRecords.Count == 0)
      return DateTime.MaxValue;
    // The earliest show-plus-duration over all records; records whose template is missing from the
    // config contribute MaxValue.
    return shopItemRecords.Values.Min(sir =>
    {
      ShopItemTemplate shopItemById = GameConfigHandler.Instance.Data.GetShopItemById(sir.shopItemId);
      if (shopItemById != null)
        return DateTime.FromBinary(sir.showDate) + TimeSpan.FromSeconds((double) shopItemById.Duration);
      return DateTime.MaxValue;
    });
  }

  public InAppPurchaseChestTemplate GetIapChestTemplate(ShopItemTemplate shopItem)
  {
    // Items without IAP chests return null.
    if (shopItem.IapChest == null || shopItem.IapChest.Length == 0)
      return null;
    int index = 0;
    ShopItemRecordTO shopItemRecordTo;
    // Uses the record's chest index clamped to the array bounds; an item without a record gets its
    // first chest.
    if (shopItemRecords.TryGetValue(shopItem.Id, out shopItemRecordTo))
      index = Mathf.Clamp(shopItemRecordTo.chestIndex, 0, shopItem.IapChest.Length - 1);
    InAppPurchaseChestTemplate purchaseChestTemplate = shopItem.IapChest[index];
    return purchaseChestTemplate;
  }

  private bool IsShopItemActive(ShopItemTemplate template)
  {
    // Only timed items need a live, unpurchased, unexpired record. Untimed items go straight to
    // the chest, subscription and visibility checks.
    if (template.Duration > 0)
    {
      ShopItemRecordTO shopItemRecordTo;
      if (!shopItemRecords.TryGetValue(template.Id, out shopItemRecordTo))
        return false;
      if (shopItemRecordTo.removedBecausePurchased)
        return false;
      if (DateTime.UtcNow >= DateTime.FromBinary(shopItemRecordTo.showDate).AddSeconds((double) template.Duration))
        return false;
    }
    ChestTemplate chest = RewardUtil.GetChest(template);
    // An item whose chest can no longer be consumed by the reward counter is treated as inactive.
    if (chest != null && !profile.RewardCounter.CanConsumeChest(chest))
      return false;
    // Any chest granting a subscription whose config is already active hides the item.
    foreach (InAppPurchaseChestTemplate purchaseChestTemplate in template.IapChest)
    {
      foreach (Reward reward in purchaseChestTemplate.chest.Rewards)
      {
        SubscriptionReward subscriptionReward = reward as SubscriptionReward;
        if (subscriptionReward != null && App.Instance.Profile.Subscriptions.IsSubscriptionConfigActive(subscriptionReward.subscriptionConfig_id))
          return false;
      }
    }
    // Visibility here is checked against App.Instance.Profile rather than the profile field.
    return Requirements.AreValid(template.VisibleRequirement, App.Instance.Profile, template);
  }

  public int CountActiveTimedShopItems()
  {
    int count = 0;
    using (IEnumerator<ShopItemTemplate> enumerator = GameConfigHandler.Instance.Data.ShopItems.AsEnumerable().GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        ShopItemTemplate current = enumerator.Current;
        // Counts only timed items; ActivateNewItems compares this against the display amount to
        // find free slots.
        if (current.Duration > 0 && Requirements.AreValid(current.VisibleRequirement, profile, current) && IsShopItemActive(current))
          ++count;
      }
    }
    return count;
  }

  /// <summary>
  /// Lazy sequence; the active checks run again on each enumeration.
  /// </summary>
  public IEnumerable<ShopItemTemplate> GetActiveShopItems()
  {
    return GameConfigHandler.Instance.Data.ShopItems.Where(IsShopItemActiveAndValid);
  }

  /// <summary>
  /// Non-allocating variant that clears the caller's list and then fills it.
  /// </summary>
  public void GetActiveShopItems(List<ShopItemTemplate> shopItems)
  {
    shopItems.Clear();
    using (IEnumerator<ShopItemTemplate> enumerator = GameConfigHandler.Instance.Data.ShopItems.AsEnumerable().GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        ShopItemTemplate current = enumerator.Current;
        if (IsShopItemActiveAndValid(current))
          shopItems.Add(current);
      }
    }
  }

  public bool IsShopItemActiveAndValid(ShopItemTemplate si)
  {
    return Requirements.AreValid(si.VisibleRequirement, profile, si) && IsShopItemActive(si);
  }

  public IEnumerable<ShopItemTemplate> GetInsufficientFundsItems(ResourceType resource)
  {
    // Keeps upsell items whose chest rewards are all currency of the given resource; a chest with
    // no rewards passes the All check.
    return GetActiveShopItems().Where(si => si.IsInsufficientFundsUpsell).Where(si => RewardUtil.GetChest(si).Rewards.All(reward =>
    {
      CurrencyReward currencyReward = reward as CurrencyReward;
      return currencyReward != null && currencyReward.Currency.type == resource;
    }));
  }

  /// <summary>
  /// Sorted by the currency reward's amount ascending; the first item whose amount covers the
  /// requirement is returned, otherwise null.
  /// </summary>
  public ShopItemTemplate GetFirstInsufficientFundsItem(ResourceType resource, int requiredQuantity)
  {
    // Example: matching amounts 100, 500 and 1000 with 300 required give the order 100, 500, 1000,
    // and the 500 item is returned.
    ShopItemTemplate[] itemsByAmount = GetInsufficientFundsItems(resource).OrderBy(item => (ArrayUtils.Find(RewardUtil.GetChest(item).Rewards, r =>
    {
      CurrencyReward currencyReward = r as CurrencyReward;
      return currencyReward != null && currencyReward.Currency.type == resource;
    }) as CurrencyReward).Currency.amount).ToArray();
    foreach (ShopItemTemplate shopItemTemplate in itemsByAmount)
    {
      Reward reward = ArrayUtils.Find(RewardUtil.GetChest(shopItemTemplate).Rewards, r =>
      {
        CurrencyReward currencyReward = r as CurrencyReward;
        return currencyReward != null && currencyReward.Currency.type == resource;
      });
      if ((reward as CurrencyReward).Currency.amount >= requiredQuantity)
        return shopItemTemplate;
    }
    return null;
  }
}
