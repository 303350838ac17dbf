/*
 * Keeps a player's counters, keyed by stat and then by tracking scope, and checks conditions
 * against them. Each Set or Add writes the same value into every active scope and fires a
 * StatUpdate for each scope whose value changed. It marks the profile dirty once when anything
 * changed, and removing a scope wipes that scope's values. Purchase days, login times and purchase
 * records are kept alongside the counters. PopulateFromTO loads all of these from a transfer
 * object and PopulateToTO writes them back, with the rolling spend stats recomputed from purchase
 * days instead of saved. Resource and event messages only reach the stats after InitListeners has
 * run.
 */
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using System;
using System.Collections.Generic;
using System.Linq;

public class PlayerStats : IProfileComponent, IDisposable
{
    /// <summary>
    /// Compares by == and hashes by the integer value of the enum; StatStore uses it as its outer
    /// key comparer.
    /// </summary>
    public class StatTypeComparer : IEqualityComparer<StatType>
    {
        public static readonly StatTypeComparer Instance = new StatTypeComparer();

        public bool Equals(StatType x, StatType y)
        {
            return x == y;
        }

        public int GetHashCode(StatType obj)
        {
            return (int)obj;
        }
    }

    /// <summary>
    /// Key comparer for each inner per-scope dictionary of StatStore.
    /// </summary>
    public class StatScopeTypeComparer : IEqualityComparer<StatScopeType>
    {
        public static readonly StatScopeTypeComparer Instance = new StatScopeTypeComparer();

        public bool Equals(StatScopeType x, StatScopeType y)
        {
            return x == y;
        }

        public int GetHashCode(StatScopeType obj)
        {
            return (int)obj;
        }
    }

    /// <summary>
    /// Key comparer for ActiveTags.
    /// </summary>
    public class MissionTagTypeComparer : IEqualityComparer<MissionTagType>
    {
        public static readonly MissionTagTypeComparer Instance = new MissionTagTypeComparer();

        public bool Equals(MissionTagType x, MissionTagType y)
        {
            return x == y;
        }

        public int GetHashCode(MissionTagType obj)
        {
            return (int)obj;
        }
    }

    /// <summary>
    /// And passes only if every condition passes; Or passes if at least one does.
    /// </summary>
    public enum TestTypes
    {
        And,
        Or
    }

    /// <summary>
    /// Size of the purchase-day window in days, counting today. It is shared by the 14-day stats,
    /// the last-purchase search and the trimming in PopulateToTO.
    /// </summary>
    private const int LastDaySpendSearchLimit = 14;

    /// <summary>
    /// Maps a stat to its per-scope values. A missing stat or scope reads as 0 through Get. Set
    /// creates a Global entry of 0 the first time a stat is touched.
    /// </summary>
    private Dictionary<StatType, Dictionary<StatScopeType, long>> StatStore = new Dictionary<StatType, Dictionary<StatScopeType, long>>(StatTypeComparer.Instance);

    /// <summary>
    /// Kept in insertion order, and Set writes into each entry. The constructor adds Global, Day
    /// and Session, and the event handlers add and remove Event.
    /// </summary>
    private List<StatScopeType> ActiveScopes = new List<StatScopeType>();

    /// <summary>
    /// Keyed by Unix day number, which must match each entry's UnixDay.
    /// </summary>
    private Dictionary<int, PurchaseDayStat> purchaseDayStats = new Dictionary<int, PurchaseDayStat>();

    private List<PurchaseRecord> purchaseRecords = new List<PurchaseRecord>();

    /// <summary>
    /// A tag that is absent reads as inactive.
    /// </summary>
    private Dictionary<MissionTagType, bool> ActiveTags = new Dictionary<MissionTagType, bool>(MissionTagTypeComparer.Instance);
    public readonly IPlayerProfile Profile;

    public readonly Command<StatScopeType> ScopeAdded = new Command<StatScopeType>();

    public readonly Command<StatScopeType> ScopeRemoved = new Command<StatScopeType>();

    /// <summary>
    /// Stats derived from purchaseDayStats by UpdatePurchaseDayStats. PopulateToTO skips them, and
    /// loading rebuilds them.
    /// </summary>
    private static readonly StatType[] nonStoredStats = new StatType[]
        {
            StatType.IapSpend14DayCount,
            StatType.IapSpend14DayMean,
            StatType.IapSpend14DayTotal,
            StatType.IapSpend7DayCount,
            StatType.IapSpend7DayMean,
            StatType.IapSpend7DayTotal,
            StatType.IapSpend3DayCount,
            StatType.IapSpend3DayMean,
            StatType.IapSpend3DayTotal,
            StatType.IapSpend1DayCount,
            StatType.IapSpend1DayMean,
            StatType.IapSpend1DayTotal
        };

    /// <summary>
    /// Set by UpdateLastDaySpend; it falls back to the local DateTime.Now when no purchase lies
    /// inside the window.
    /// </summary>
    public DateTime LastPurchaseDay;

    public PurchaseDayStat LastPurchaseStat;

    private const int LastLoginTimesStorageLimit = 2;

    /// <summary>
    /// Unix millisecond timestamps, newest first, trimmed to LastLoginTimesStorageLimit entries by
    /// RegisterLoginTime.
    /// </summary>
    private List<long> lastLoginTimes = new List<long>(LastLoginTimesStorageLimit);

    private DateTime _lastLoginTime;
    private DateTime _previousLoginTime;

    public PlayerStats(IPlayerProfile profile)
    {
        Profile = profile;

        AddScope(StatScopeType.Global);
        AddScope(StatScopeType.Day);
        AddScope(StatScopeType.Session);
    }

    public bool CheckCondition(StatCondition condition)
    {
        // A stat or scope with no entry compares as 0.
        var value = Get(condition.Stat, condition.Scope);

        switch (condition.Test)
        {
            case EqualityType.EqualTo:
                return value == condition.Amount;
            case EqualityType.LessThan:
                return value < condition.Amount;
            case EqualityType.GreaterThan:
                return value > condition.Amount;
            case EqualityType.LessThanOrEqual:
                return value <= condition.Amount;
            case EqualityType.GreaterThanOrEqual:
                return value >= condition.Amount;
            case EqualityType.NotEqual:
                return value != condition.Amount;
        }

        // Reached only for a Test value that none of the cases cover.
        return false;
    }

    public bool CheckConditions(StatCondition[] conditions, TestTypes testTypes = TestTypes.And)
    {
        // The start value is the identity of the chosen operator: true for And, false for Or. An
        // empty array therefore passes under And and fails under Or. Because &= and |= don't
        // short-circuit, every condition is evaluated; for example, [pass, fail] gives false under
        // And and true under Or.
        var result = (testTypes == TestTypes.And);

        for (int i = 0; i < conditions.Length; i++)
        {
            if (testTypes == TestTypes.And)
                result &= CheckCondition(conditions[i]);
            else
                result |= CheckCondition(conditions[i]);
        }

        return result;
    }

    public DateTime LastLoginTime
    {
        get
        {
            // Reading the property has a side effect. With no login recorded, the first read
            // registers DateTime.Now, which sets the previous time to the same value and marks the
            // profile dirty.
            if (lastLoginTimes.Count == 0)
            {
                RegisterLoginTime(DateTime.Now);
            }
            return _lastLoginTime;
        }
    }

    public DateTime PreviousLoginTime
    {
        get
        {
            // Holds default(DateTime) until a load or a login registration sets it.
            return _previousLoginTime;
        }
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Subscribes six handlers to the profile's event bus.
    /// </summary>
    public void InitListeners()
    {
        Profile.EventBus.AddListener<ResourceSetEvent>(onResourceSet);
        Profile.EventBus.AddListener<ResourceAddedEvent>(onResourceAdded);

        Profile.EventBus.AddListener<EventShownEvent>(onEventShown);
        Profile.EventBus.AddListener<EventStartedEvent>(onEventStarted);
        Profile.EventBus.AddListener<EventFinishedEvent>(onEventFinished);
        Profile.EventBus.AddListener<EventHiddenEvent>(onEventHidden);


    }

    /// <summary>
    /// The three event-phase flags are set so that at most one is 1, and the hidden phase clears
    /// all three.
    /// </summary>
    private void onEventShown(EventShownEvent eventShownEvent)
    {
        Set(StatType.EventsStarting, 1);
        Set(StatType.EventsActive, 0);
        Set(StatType.EventsEnding, 0);
    }

    private void onEventStarted(EventStartedEvent eventStartedEvent)
    {
        Set(StatType.EventsStarting, 0);
        Set(StatType.EventsActive, 1);
        Set(StatType.EventsEnding, 0);

        // RemoveScope wipes the Event values, so the new event counts from zero. AddScope alone
        // would do nothing if Event were still active from an earlier start.
        RemoveScope(StatScopeType.Event);
        AddScope(StatScopeType.Event);
    }

    private void onEventFinished(EventFinishedEvent eventFinishedEvent)
    {
        Set(StatType.EventsStarting, 0);
        Set(StatType.EventsActive, 0);
        Set(StatType.EventsEnding, 1);

        // The flags just set were also written into Event; removing the scope discards those
        // copies but keeps the ones in the other scopes.
        RemoveScope(StatScopeType.Event);
    }

    private void onEventHidden(EventHiddenEvent eventHiddenEvent)
    {
        Set(StatType.EventsStarting, 0);
        Set(StatType.EventsActive, 0);
        Set(StatType.EventsEnding, 0);
    }


    private void onResourceAdded(ResourceAddedEvent resourceAddedEvent)
    {
        int delta = resourceAddedEvent.delta;

        // Only negative deltas count as spending, and they are negated so that the spent stat
        // grows. For example, a delta of -50 on PremiumCurrency adds 50 in every active scope.
        // Gains and other resource types are ignored.
        if (delta < 0)
        {
            switch (resourceAddedEvent.type)
            {
                case ResourceType.PremiumCurrency:
                    Add(StatType.PremiumCurrencySpent, -delta);
                    break;
                case ResourceType.SoftCurrency1:
                    Add(StatType.SoftCurrency1Spent, -delta);
                    break;
                case ResourceType.SoftCurrency2:
                    Add(StatType.SoftCurrency2Spent, -delta);
                    break;
            }
        }
    }

    private void onResourceSet(ResourceSetEvent resourceSetEvent)
    {
        int newValue = resourceSetEvent.newValue;

        // Copies the absolute amount into every active scope; resource types not listed leave the
        // stats unchanged.
        switch (resourceSetEvent.type)
        {
            case ResourceType.PremiumCurrency:
                Set(StatType.PremiumCurrencyAmount, newValue);
                break;
            case ResourceType.SoftCurrency1:
                Set(StatType.SoftCurrency1Amount, newValue);
                break;
            case ResourceType.Level:
                Set(StatType.Level, newValue);
                break;
            case ResourceType.PickupCurrency1:
                Set(StatType.PickupCurrency1Amount, newValue);
                break;
            case ResourceType.EventCurrency1:
                Set(StatType.EventCurrency1Amount, newValue);
                break;
            case ResourceType.SoftCurrency2:
                Set(StatType.SoftCurrency2Amount, newValue);
                break;
            case ResourceType.MaxSoftCurrency2:
                Set(StatType.SoftCurrency2MaxAmount, newValue);
                break;
        }
    }

    public void SetTag(MissionTagType tag, bool value)
    {
        // Any is never stored by any of the three setters, so IsTagActive(Any) is always false.
        if (tag == MissionTagType.Any)
            return;

        ActiveTags[tag] = value;
    }

    public void AddTag(MissionTagType tag)
    {
        if (tag == MissionTagType.Any)
            return;

        ActiveTags[tag] = true;
    }

    public void RemoveTag(MissionTagType tag)
    {
        if (tag == MissionTagType.Any)
            return;

        ActiveTags[tag] = false;
    }

    public bool IsTagActive(MissionTagType tag)
    {
        bool active;

        // True only for a tag that was stored as true.
        return ActiveTags.TryGetValue(tag, out active) && active;
    }

    public void ClearTags()
    {
        ActiveTags.Clear();
    }

    public void AddScope(StatScopeType scope)
    {
        // A duplicate is ignored and fires no ScopeAdded.
        if (ActiveScopes.Contains(scope))
            return;

        ActiveScopes.Add(scope);

        ScopeAdded.Fire(scope);
    }

    public void RemoveScope(StatScopeType scope)
    {
        if (!ActiveScopes.Contains(scope))
            return;

        // Values are cleared before the scope leaves the list and before ScopeRemoved fires, so
        // listeners see the scope already empty.
        Reset(scope);

        ActiveScopes.Remove(scope);

        ScopeRemoved.Fire(scope);
    }

    public void Add(StatType stat, long amount = 1, Predicate<long> predicate = null)
    {
        Set(stat, amount, predicate, true);
    }

    public void Set(StatType stat, long amount, Predicate<long> predicate = null, bool additive = false)
    {
        // Creating Global at 0 gives every stored stat a Global entry, even when Global is not an
        // active scope.
        if (!StatStore.ContainsKey(stat))
        {
            StatStore[stat] = new Dictionary<StatScopeType, long>(StatScopeTypeComparer.Instance);

            StatStore[stat][StatScopeType.Global] = 0;
        }

        var hasChanged = false;
        for (int i = 0; i < ActiveScopes.Count; i++)
        {
            StatScopeType scope = ActiveScopes[i];
            long curAmount = 0;
            long setAmount = amount;

            // The predicate sees each scope's own current value, so scopes are filtered
            // independently. For example, Set(stat, 10, v => v < 10) only raises the scopes whose
            // value is still below 10.
            if (predicate == null || predicate(Get(stat, scope)))
            {
                // curAmount stays 0 when the scope has no entry yet, so an additive write into a
                // new scope starts from 0.
                if (StatStore[stat].TryGetValue(scope, out curAmount))
                {
                    if (additive)
                        setAmount += curAmount;
                }

                StatStore[stat][scope] = setAmount;

                // A new entry written as 0 is stored but counts as unchanged, so no StatUpdate
                // fires for it.
                if (setAmount != curAmount)
                {
                    hasChanged = true;
                    Profile.EventBus.Fire(new StatUpdate { StatType = stat, TrackingScope = scope, NewAmount = setAmount, OldAmount = curAmount });
                }
            }

        }

        // Marks dirty once per call however many scopes changed; the second flag is true only for
        // HighScore.
        if (hasChanged)
            Profile.MarkDirty(false, stat == StatType.HighScore);
    }

    public long Get(StatType stat, StatScopeType scope = StatScopeType.Global)
    {
        Dictionary<StatScopeType, long> s;

        long amount;
        // A stored 0 and a missing entry both return 0.
        if (StatStore.TryGetValue(stat, out s) && s.TryGetValue(scope, out amount))
        {
            return amount;
        }

        return 0;
    }
    /// <summary>
    /// Clears every stat in every scope without firing StatUpdate or marking the profile dirty.
    /// Purchase data and login times are left alone.
    /// </summary>
    public void Reset()
    {
        StatStore.Clear();
    }

    public void Reset(StatType stat)
    {
        StatStore.Remove(stat);
    }

    public void Reset(StatScopeType scope)
    {
        // Only the inner dictionaries are changed, so enumerating the outer keys stays valid.
        foreach (var stat in StatStore.Keys)
        {
            StatStore[stat].Remove(scope);
        }
    }

    public void Reset(StatType stat, StatScopeType scope)
    {
        // The stat must already be present, or the indexer throws KeyNotFoundException.
        StatStore[stat].Remove(scope);
    }

    public void PopulateFromTO(UserProfileTO profile)
    {
        // Clearing first makes the load replace the current values instead of merging with them.
        // Dictionary.Add throws if profile.Stats lists the same stat twice.
        Reset();

        foreach (var entry in profile.Stats)
        {
            if (!StatStore.ContainsKey(entry.Stat))
            {
                StatStore.Add(entry.Stat, new Dictionary<StatScopeType, long>(StatScopeTypeComparer.Instance));
            }

            StatStore[entry.Stat].Add(StatScopeType.Global, entry.Amount);
        }

        // ToDictionary throws on a repeated UnixDay. The derived spend stats are set into the
        // active scopes here, firing StatUpdates, before the Day stats are copied. They don't
        // collide with that copy, because PopulateToTO never saves them.
        purchaseDayStats = profile.PurchaseDayStats.ToDictionary(s => s.UnixDay);
        UpdatePurchaseDayStats();

        // Compares whole Unix day numbers taken from the local clock in UTC. When the last save
        // fell on an earlier day, the Day scope starts without restored values.
        var serverUtcNow = DateTime.UtcNow;

        var serverUnixDayNow = DateUtils.DateTimeToUnixDays(serverUtcNow);
        var lastSaveUnixDay = DateUtils.DateTimeToUnixDays(DateUtils.UnixSecondsToDateTime(profile.LastSaveSecs));

        // Copy "day" stats from profile only if we are on the same day
        if (serverUnixDayNow == lastSaveUnixDay)
        {
            foreach (var entry in profile.DayStats)
            {
                if (!StatStore.ContainsKey(entry.Stat))
                {
                    StatStore.Add(entry.Stat, new Dictionary<StatScopeType, long>(StatScopeTypeComparer.Instance));
                }

                StatStore[entry.Stat].Add(StatScopeType.Day, entry.Amount);
            }
        }

        lastLoginTimes.Clear();
        // Loaded newest first, as RegisterLoginTime keeps them; the count is only trimmed at the
        // next registration.
        lastLoginTimes.AddRange(profile.LastLoginTimes);

        if (lastLoginTimes.Count > 0)
        {
            // With no saved times, _lastLoginTime keeps its old value, and the LastLoginTime
            // getter will then register the current time.
            _lastLoginTime = DateUtils.UnixMsToDateTime(lastLoginTimes[0]);
        }
        if (lastLoginTimes.Count > 1)
        {
            _previousLoginTime = DateUtils.UnixMsToDateTime(lastLoginTimes[1]);
        }
        else
        {
            _previousLoginTime = _lastLoginTime;
        }

        // Must run after purchaseDayStats has been replaced, since it searches that dictionary.
        UpdateLastDaySpend(LastDaySpendSearchLimit);

        purchaseRecords.Clear();
        purchaseRecords.AddRange(profile.PurchaseRecords);
    }

    public void PopulateToTO(UserProfileTO profile)
    {
        var storeSlice = new List<StatEntryTO>();
        var storeDaySlice = new List<StatEntryTO>();

        // Only the Global and Day scopes are saved; Session and Event values are not.
        foreach (var kvp in StatStore)
        {
            if (nonStoredStats.Contains(kvp.Key))
                continue;

            long amount;

            if (kvp.Value.TryGetValue(StatScopeType.Global, out amount))
            {
                storeSlice.Add(new StatEntryTO { Stat = kvp.Key, Amount = amount });
            }

            long dayAmount;

            if (kvp.Value.TryGetValue(StatScopeType.Day, out dayAmount))
            {
                storeDaySlice.Add(new StatEntryTO { Stat = kvp.Key, Amount = dayAmount });
            }
        }

        profile.Stats = storeSlice.ToArray();
        profile.DayStats = storeDaySlice.ToArray();

        // remove stale purchasedays
        var currentDay = DateUtils.DateTimeToUnixDays(ServerTime.Instance.GetCurrentTime());

        // Keeps the days with UnixDay > currentDay - 14. For current day 20000 that means 19987
        // through 20000, the same days the 14-day average sums, plus any later days.
        profile.PurchaseDayStats = purchaseDayStats.Values.Where(s => s.UnixDay > currentDay - LastDaySpendSearchLimit).ToArray();

        profile.LastLoginTimes = lastLoginTimes.ToArray();

        profile.PurchaseRecords = purchaseRecords.ToArray();
    }

    public void AddToPurchaseDayStat(int usdCentsValue)
    {
        var currentDay = DateUtils.DateTimeToUnixDays(ServerTime.Instance.GetCurrentTime());

        AddToPurchaseDayStat(usdCentsValue, currentDay);
    }

    /// <summary>
    /// Adds one purchase and its cents to the given day. It then recomputes the four spend windows
    /// and the last purchase day before marking the profile dirty.
    /// </summary>
    public void AddToPurchaseDayStat(int usdCentsValue, int currentDay)
    {
        var dayStat = purchaseDayStats.Ensure(currentDay);

        dayStat.UnixDay = currentDay;
        dayStat.PurchasesCount++;
        dayStat.UsdCentsSpent += usdCentsValue;

        UpdatePurchaseDayStats();
        UpdateLastDaySpend(LastDaySpendSearchLimit);

        Profile.MarkDirty();
    }

    private void UpdatePurchaseDayStats()
    {
        UpdateAverage(LastDaySpendSearchLimit, StatType.IapSpend14DayMean, StatType.IapSpend14DayCount, StatType.IapSpend14DayTotal);
        UpdateAverage(7, StatType.IapSpend7DayMean, StatType.IapSpend7DayCount, StatType.IapSpend7DayTotal);
        UpdateAverage(3, StatType.IapSpend3DayMean, StatType.IapSpend3DayCount, StatType.IapSpend3DayTotal);
        UpdateAverage(1, StatType.IapSpend1DayMean, StatType.IapSpend1DayCount, StatType.IapSpend1DayTotal);
    }

    /// <summary>
    /// Sums the range days ending today inclusive; a range of 1 covers today only. The mean is an
    /// integer division of cents and is truncated: 3 purchases totalling 1000 cents give a mean of
    /// 333. A count of 0 gives a mean of 0.
    /// </summary>
    private void UpdateAverage(int range, StatType meanStat, StatType countStat, StatType totalStat)
    {
        var currentDay = DateUtils.DateTimeToUnixDays(ServerTime.Instance.GetCurrentTime());

        long totalCount = 0;
        long totalSpendCents = 0;

        for (int i = 0; i < range; ++i)
        {
            var targetDay = currentDay - i;

            PurchaseDayStat dayStat;

            if (!purchaseDayStats.TryGetValue(targetDay, out dayStat))
                continue;

            totalCount += dayStat.PurchasesCount;
            totalSpendCents += dayStat.UsdCentsSpent;
        }

        Set(countStat, totalCount);
        Set(totalStat, totalSpendCents);
        // Each of the three Sets writes into every active scope, so the windows are also tracked
        // per Session and per Event.
        Set(meanStat, totalCount <= 0 ? 0 : (totalSpendCents / totalCount));
    }

    /// <summary>
    /// Scans from today backwards and stops at the first day with a stat. A purchase two days ago
    /// gives i = 2, so LastPurchaseDay becomes the current server time minus 2 days. When no day
    /// matches, LastPurchaseStat keeps its earlier value.
    /// </summary>
    private void UpdateLastDaySpend(int range = LastDaySpendSearchLimit)
    {
        var serverUtcNow = ServerTime.Instance.GetCurrentTime();
        var currentDay = DateUtils.DateTimeToUnixDays(serverUtcNow);

        LastPurchaseDay = DateTime.Now;

        for (int i = 0; i < range; ++i)
        {
            var targetDay = currentDay - i;

            PurchaseDayStat dayStat;

            if (!purchaseDayStats.TryGetValue(targetDay, out dayStat))
                continue;

            LastPurchaseDay = serverUtcNow.AddDays(-i);
            LastPurchaseStat = dayStat;

            break;
        }
    }

    /// <summary>
    /// The new time goes to the front and the list is trimmed to two entries. After logins A and
    /// then B, the list is [B, A] and the previous login time is A.
    /// </summary>
    public void RegisterLoginTime(DateTime dt)
    {
        _lastLoginTime = dt;

        lastLoginTimes.Insert(0, DateUtils.DateTimeToUnixMs(dt));

        if (lastLoginTimes.Count > LastLoginTimesStorageLimit)
        {
            lastLoginTimes.RemoveRange(LastLoginTimesStorageLimit, lastLoginTimes.Count - LastLoginTimesStorageLimit);
        }

        if (lastLoginTimes.Count > 1)
        {
            _previousLoginTime = DateUtils.UnixMsToDateTime(lastLoginTimes[1]);
        }
        else
        {
            // Assume it's the first login, so the previous time is the same.
            _previousLoginTime = dt;
        }

        Profile.MarkDirty();
    }

    public long[] GetLastLoginTimes()
    {
        // Returns a copy, so changes to the array don't alter the stored list.
        return lastLoginTimes.ToArray();
    }

    public PurchaseRecord[] GetAllPurchaseRecords()
    {
        return purchaseRecords.ToArray();
    }

    /// <summary>
    /// Linear search that returns the first record matching both id and type. The stored object
    /// itself is returned, so changes made by the caller persist.
    /// </summary>
    public PurchaseRecord GetPurchaseRecord(string id, PurchaseRecordType type)
    {
        for (int i = 0; i < purchaseRecords.Count; i++)
        {
            var record = purchaseRecords[i];
            if (record.ShopItemId == id && record.RecordItemType == type)
            {
                return purchaseRecords[i];
            }
        }

        return null;
    }

    /// <summary>
    /// A repeat purchase only raises PurchaseCount. LastPurchaseTs is written only when the record
    /// is first created, using the local clock.
    /// </summary>
    public void RecordPurchase(string id, PurchaseRecordType type)
    {
        var record = GetPurchaseRecord(id, type);
        if (record != null)
        {
            record.PurchaseCount++;
        }
        else
        {
            purchaseRecords.Add(new PurchaseRecord()
                {
                    ShopItemId = id,
                    RecordItemType = type,
                    LastPurchaseTs = DateUtils.DateTimeToUnixMs(DateTime.Now),
                    PurchaseCount = 1
                });
        }

        Profile.MarkDirty();
    }
}
