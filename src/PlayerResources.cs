using System;
using System.Linq;

using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;

using UnityEngine;

/// <summary>
/// Currencies, level, XP and key recharge. SoftCurrency2 acts as keys, and its cap is the
/// MaxSoftCurrency2 resource.
/// </summary>
public class PlayerResources : ResourcesCollection, IProfileComponent
{
    KeyCharger keyCharger;
    public readonly PlayerProfile Profile;

    //to detect level up to show cross promo
    public int LastKnowPlayerLevel = 1;

    public PlayerResources(PlayerProfile profile) : base(profile.EventBus)
    {
        Profile = profile;
        // Level starts at 1 so that NextLevel looks up level 2 before any data is loaded.
        Set(ResourceType.Level, 1);
        keyCharger = new KeyCharger();
    }

    public float GetCurrentKeyChargeProgress()
    {
        DateTime now = ServerTime.Instance.GetCurrentTime();
        float multiplier = Profile.Buffs.GetKeyRechargeRateMultiplier(now);
        return keyCharger.GetKeyChargeProgress(now, multiplier);
    }


    #region implemented abstract members of ProfileComponent

    public void Dispose()
    {
    }

    internal void AddInternalChangedListener()
    {
        Changed.Add(OnChanged);
    }

    public void PopulateFromTO(UserProfileTO userProfile)
    {
        ResourcesByType.Clear();
        for (int i = 0; i < userProfile.Resources.Length; i++)
        {
            Resource resource = userProfile.Resources[i];
            ResourcesByType[resource.type] = resource.amount;
        }
        // Saved data with no level, or level 0, is clamped to 1.
        if (Level < 1)
        {
            ResourcesByType[ResourceType.Level] = 1;
        }
        LastKnowPlayerLevel = Get(ResourceType.Level);

        keyCharger.Set(userProfile.KeyChargeTsMs, userProfile.KeyChargeProgress);

        //in case the profile was saved really long ago, the the recharge multiplier used could have been really high, which would result in lots of time passing, so we have to ignore it if it's weird.
        float currentProgress = GetCurrentKeyChargeProgress();
        // A negative progress is reset rather than kept.
        if (currentProgress < 0) //being created and in the future, means a "smaller multiplier" was used in the past, meaning we couldn't have added time without losing it nor we could have too much...
        {
            keyCharger.Reset();  //...this also signifies the profile was saved a really long time ago, so reset the charger entirely..
        }
    }

    public void PopulateToTO(UserProfileTO userProfile)
    {
        userProfile.Resources = CreateTos().ToArray();
        userProfile.KeyChargeTsMs = keyCharger.KeyChargeTime.DateTimeToUnixMs();
        userProfile.KeyChargeProgress = keyCharger.KeyChargeProgress;
    }

    #endregion

    /// <summary>
    /// A single large XP gain can cross several levels. The while loop grants each level's rewards
    /// in turn and rechecks against the new NextLevel.
    /// </summary>
    void OnChanged(ResourceType type, int total, int delta)
    {
        if (type == ResourceType.Xp)
        {
            while (NextLevel != null && Xp >= NextLevel.XpRequired)
            {
                foreach (Resource resource in NextLevel.Rewards)
                {
                    // Level rewards are scaled by the current level before the Level increment
                    // below. So the rewards of level N use level N-1's modifier.
                    Add(resource, false, false, true);
                    PangolinAnalytics.TrackReward(null, "LevelUp", resource.type.ToString(), resource.amount);
                }

                if (NextLevel.RefreshFuel
                    && Get(ResourceType.SoftCurrency2) < GetCap(ResourceType.SoftCurrency2))
                {
                    // A RefreshFuel level tops keys up to the cap. For example, with a cap of 5
                    // and 2 held, 3 are added.
                    int currencyDifference = GetCap(ResourceType.SoftCurrency2) - Get(ResourceType.SoftCurrency2);
                    Add(ResourceType.SoftCurrency2, currencyDifference, true, true);
                    PangolinAnalytics.TrackReward(null, "LevelUp", "NextLevel.RefreshFuel", currencyDifference);
                }

                int previousLevel = Get(ResourceType.Level);
                Add(ResourceType.Level, 1, true, true);
                int newLevel = Get(ResourceType.Level);
                Profile.EventBus.Fire(new LevelUpEvent { OldLevel = previousLevel, NewLevel = newLevel });
                // The PlayerPrefs key makes the Facebook event fire once per device, not once per
                // profile.
                AppsFlyerUtils.TrackLevelUp(Get(ResourceType.Level));
                if (newLevel >= 10 && !PlayerPrefs.HasKey("fb_event_level_pass_10"))
                {
                    PlayerPrefs.SetInt("fb_event_level_pass_10", 1);
                    Facebook.Unity.FB.LogAppEvent("fb_event_level_pass_10");
                }
            }
        }

        Profile.MarkDirty();
    }

    public void Spend(Resource resource)
    {
        if (resource != null)
        {
            Spend(resource.type, resource.amount);
        }
    }

    public void Spend(ResourceType resourceType, int value)
    {
        // Spending passes a negative delta and no buff bonus. The bonus path only runs for
        // positive amounts.
        Add(resourceType, -value, true, false);
    }

    public void Add(ResourcesCollection resources, bool autoUpdateUI, bool applyPermanentBuffModifiers)
    {
        foreach (var resourcePair in resources.ResourcesByType)
        {
            Add(resourcePair.Key, resourcePair.Value, autoUpdateUI, applyPermanentBuffModifiers);
        }
    }

    public int Add(Resource resource, bool modifiedByLevel, bool autoUpdateUI, bool applyPermanentBuffModifiers)
    {
        if (resource == null)
        {
            return 0;
        }
        return Add(resource.type, (modifiedByLevel ? RewardUtil.GetModifiedCurrencyAmountAtCurrentLevel(resource, Profile) : resource.amount), autoUpdateUI, applyPermanentBuffModifiers);
    }

    public int Add(ResourceType resourceType, int requestedDelta, bool autoUpdateUI, bool applyPermanentBuffModifiers)
    {
        int bonusDelta = 0;
        if (applyPermanentBuffModifiers && requestedDelta > 0)
        {
            bonusDelta = Profile.Buffs.GetPermanentBonusResourceAmount(resourceType, requestedDelta);
        }

        int current = Get(resourceType);
        // Set may clamp to the cap, so actualDelta is read back after the set rather than trusted
        // from the request.
        int newTotal = current + requestedDelta + bonusDelta;
        Set(resourceType, newTotal);

        EventBus.Fire(new ResourceAddedEvent { type = resourceType, delta = requestedDelta + bonusDelta });
        int actualDelta = Get(resourceType) - current;

        if (autoUpdateUI)
        {
            var evt = new UpdateUICurrencyEvent { resourceType = resourceType, delta = requestedDelta, bonusDelta = bonusDelta };
            if (requestedDelta > 0)
            {
                // When the cap cut into the grant, the UI shows only what landed. For example,
                // with a request of 10, a bonus of 5 and actual 12, the UI shows delta 10 and
                // bonus 2. With actual 8, it shows delta 8 and bonus 0.
                if (actualDelta <= requestedDelta)
                {
                    evt.bonusDelta = 0;
                    evt.delta = actualDelta;
                }
                else if (actualDelta < (requestedDelta + bonusDelta))
                {
                    evt.bonusDelta = actualDelta - requestedDelta;
                }
                else
                {
                    // leave bonusDelta and delta as they are,
                    // both having been fully awarded
                }
            }
            else
            {
                evt.delta = actualDelta;
            }
            Profile.EventBus.Fire(evt);
        }
        return actualDelta;
    }

    public PlayerLevelTemplate GetLevel(int level)
    {
        return GameConfigHandler.Instance.GetPlayerLevel(level);
    }

    public PlayerLevelTemplate NextLevel
    {
        get
        {
            return GameConfigHandler.Instance.GetPlayerLevel(Level + 1);
        }
    }

    public PlayerLevelTemplate LevelConfig
    {
        get
        {
            return GameConfigHandler.Instance.GetPlayerLevel(Level);
        }
    }

    public int Level
    {
        get
        {
            return Get(ResourceType.Level);
        }
    }

    public int Xp
    {
        get
        {
            return Get(ResourceType.Xp);
        }
    }

    public override int GetCap(ResourceType type)
    {
        if (type == ResourceType.SoftCurrency2)
        {
            return Get(ResourceType.MaxSoftCurrency2);
        }

        return base.GetCap(type);
    }

    public bool SpendKey()
    {
        // Fullness is measured before the spend, because spending from full is what starts a new
        // recharge cycle.
        bool shouldResetRecharge = Get(ResourceType.SoftCurrency2) >= GetCap(ResourceType.SoftCurrency2);

        if (Get(ResourceType.SoftCurrency2) == 0)
        {
            return false;
        }

        //If the key is full, no need to keep tracking the recharge time, reset the recharge, so
        //the key recharge time doesn't all stack up while spending keys.
        if (shouldResetRecharge)
        {
            keyCharger.Reset();
            Profile.Buffs.PruneBuffsByTime();
        }
        Profile.Buffs.RegisterRaceStart();
        Spend(ResourceType.SoftCurrency2, 1);
        Profile.MarkDirty();
        return true;
    }

    public bool AreThereKeysToRecharge()
    {
        return Get(ResourceType.SoftCurrency2) < GetCap(ResourceType.SoftCurrency2);
    }

    public void CheckForKeyRefresh()
    {
        //We don't want to apply key recharge while the full key limit is reached.
        //This situation can occur in the following scenarios:
        //A) Almost simultaneously with finishing a race, receiving 5 keys from a reward
        //B) Cheating with the save file, strangely
        //C) some other way i haven't thought of yet
        if (AreThereKeysToRecharge())
        {
            DateTime currentTime = ServerTime.Instance.GetCurrentTime();

            // The loop advances the charger one buff boundary at a time, so each stretch uses the
            // multiplier in force during it. The 5000 limit caps the iterations.
            int max = 5000;
            while (max-- > 0)
            {
                var nextBuffEvent = Profile.Buffs.GetNextBuffEvent(keyCharger.KeyChargeTime);
                if (currentTime > nextBuffEvent)
                {
                    AdvanceKeyChargeTime(nextBuffEvent);
                }
                else
                {
                    break;
                }
            }
            float keyChargeProgress = GetCurrentKeyChargeProgress();
            if (keyChargeProgress >= 1.0f)
            {
                AdvanceKeyChargeTime(currentTime);
                // At most one key is granted per call, even after a long absence. Callers must
                // poll repeatedly to catch up.
                keyCharger.ConsumeOneCharge();
                Add(ResourceType.SoftCurrency2, 1, true, true);
                Profile.Stats.Add(StatType.SoftCurrency2Generated, 1);
                Profile.MarkDirty();
            }
        }
    }

    private void AdvanceKeyChargeTime(DateTime targetTime)
    {
        float buffMultiplier = Profile.Buffs.GetKeyRechargeRateMultiplier(keyCharger.KeyChargeTime);
        keyCharger.AdvanceKeyChargeTime(targetTime, buffMultiplier);
    }

    /// <summary>
    /// Calculates time remaining until the next key is recharged.
    /// </summary>
    /// <returns></returns>
    internal TimeSpan GetTimeUntilNextKey()
    {
        // For example, with progress 0.25 and a KeyRechargeSeconds of 600, this gives 450 seconds.
        // Buff multipliers are not applied to this estimate.
        float timeFactionCurrentKey = (1.0f - GetCurrentKeyChargeProgress());
        return TimeSpan.FromSeconds(timeFactionCurrentKey * GameConfigHandler.Instance.Data.GlobalConfig.KeyRechargeSeconds);
    }

    /// <summary>
    /// The time at which the key charger will have refilled all missing keys.
    /// </summary>
    /// <returns></returns>
    public DateTime CalculateTimeKeysRecharged()
    {
        int numKeysNeeded = GetCap(ResourceType.SoftCurrency2) - Get(ResourceType.SoftCurrency2);

        DateTime currentTime = ServerTime.Instance.GetCurrentTime();
        // Simulates on a copy so the live charger is not moved by the estimate.
        KeyCharger currentCharger = new KeyCharger(keyCharger);
        float baseChargeRate = GameConfigHandler.Instance.Data.GlobalConfig.KeyRechargeSeconds;

        int numWhileLoopCalls = 5000;
        while (numKeysNeeded > 0 && numWhileLoopCalls-- > 0)
        {
            DateTime nextBuffEvent = Profile.Buffs.GetNextBuffEvent(currentTime);
            float buffMultiplier = Profile.Buffs.GetKeyRechargeRateMultiplier(currentTime);

            // For example, with progress 0.5, a base of 600 seconds and a multiplier of 2, the key
            // is full in 150 seconds.
            float secondsUntilFull = (1 - currentCharger.GetKeyChargeProgress(currentTime, buffMultiplier)) * baseChargeRate / buffMultiplier;
            DateTime timeKeyRefreshed = currentTime.AddSeconds(secondsUntilFull);

            //within one of nextBuffEvent, or timeKeyRefreshed, whichever comes first
            currentTime = (timeKeyRefreshed < nextBuffEvent) ? timeKeyRefreshed : nextBuffEvent;

            currentCharger.AdvanceKeyChargeTime(currentTime, buffMultiplier);
            while (currentCharger.KeyChargeProgress >= 1)
            {
                numKeysNeeded--;
                currentCharger.ConsumeOneCharge();
            }
        }
        // When keys are already full, the loop never runs and the current time is returned.
        if (numWhileLoopCalls <= 0)
        {
            Logger.Error(14, "Infinite loop", currentTime, currentCharger.KeyChargeProgress, currentCharger.KeyChargeTime);
        }
        return currentTime;
    }
}
