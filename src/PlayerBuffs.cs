/*
 * Keeps a player's active buffs and answers questions about them: key and job recharge
 * multipliers, bonus resources, remaining time or races, and the next time any buff starts or
 * ends. Buffs are held in a list, and a second index groups the same objects by tag id. Every add,
 * remove, prune and clear path updates both structures together. Changes mark the owning profile
 * dirty and fire a buffs-changed event on its event bus. Saving to the transfer object first
 * prunes expired timed buffs and spent race-limited buffs, so only live entries are written out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pangolin.Utility;

public class PlayerBuffs : IProfileComponent
{
    // ----- Private Member Variables ----- //
    private readonly List<PlayerBuff> buffs = new List<PlayerBuff>();
    /// <summary>
    /// Index from tag id to the buffs carrying that tag; it holds the same objects as the list.
    /// Removing a buff leaves its set behind, possibly empty, so lookups must check the count
    /// rather than the key alone.
    /// </summary>
    private readonly Dictionary<string, HashSet<PlayerBuff>> taggedBuffs = new Dictionary<string, HashSet<PlayerBuff>>();
    /// <summary>
    /// Used only to mark the profile dirty and to reach its event bus.
    /// </summary>
    private PlayerProfile playerProfile;

    // ----- Constructors ----- //
    public PlayerBuffs(PlayerProfile playerProfile)
    {
        this.playerProfile = playerProfile;
    }

    // ----- IProfileComponent ----- //
    public void Dispose() { }

    // ----- Public Methods ----- //
    public void PopulateFromTO(com.torvinex.pangolin.model.UserProfileTO userProfile)
    {
        // Rebuilds both structures from scratch, so loading twice does not duplicate buffs. No
        // dirty mark or event is raised here.
        buffs.Clear();
        buffs.AddRange(
            userProfile.ActiveBuffs.Select(buffTo =>
        {
            var buff = new PlayerBuff();
            buff.PopulateFromTO(buffTo);
            return buff;
        }));

        // The tag index is rebuilt from the fresh list so it never refers to buffs from an earlier
        // load.
        taggedBuffs.Clear();

        foreach (var buff in buffs)
        {
            TrackTaggedBuff(buff);
        }
    }

    public void PopulateToTO(com.torvinex.pangolin.model.UserProfileTO userProfile)
    {
        // Pruning before writing keeps expired and used-up buffs out of the saved data. Each prune
        // fires a change event if it removed anything.
        PruneBuffsByTime();
        PruneRaceAmountLimitedBuffs();

        userProfile.ActiveBuffs =
            buffs.Select(buff =>
            {
                var buffTO = new com.torvinex.pangolin.model.ActiveBuffTO();
                buff.PopulateToTO(buffTO);
                return buffTO;
            }).ToArray();
    }

    public void AddBuff(com.torvinex.pangolin.config.PlayerBuffTemplate template, int? overrideSecondsRemaining = null)
    {
        // if the buff template is allowed to add and the re is an existing buff with the same (tag/id), then it should be looked up and updated with the new values
        if (template.AddToExistingBuff && (HasActiveBuff(template) || HasActiveBuff(template.Tag)))
        {
            // Lookup is by template id first, then by tag with a type that matches the template's
            // kind. If the earlier check passed only because a buff of the other type shares the
            // tag, neither lookup finds a buff: nothing is added or updated, yet the event below
            // still fires.
            var existingBuffMatchTemplate = GetActiveBuff(template);
            var type = template.IsRaceAmountLimitedBuff() ? PlayerBuff.PlayerBuffType.RaceLimited : PlayerBuff.PlayerBuffType.Timed;
            if (existingBuffMatchTemplate == null)
            {
                existingBuffMatchTemplate = GetActiveBuff(template.Tag, type);
            }
            if (existingBuffMatchTemplate != null)
            {
                existingBuffMatchTemplate.Add(template, overrideSecondsRemaining);
                playerProfile.MarkDirty();
            }
        }
        else
        {
            // Reached when stacking is off or no buff matches by id or tag, so a template without
            // stacking can be present several times.
            var buff = new PlayerBuff();
            buff.Setup(template, overrideSecondsRemaining);
            buffs.Add(buff);
            TrackTaggedBuff(buff);
            playerProfile.MarkDirty();
        }
        playerProfile.EventBus.Fire(new com.torvinex.pangolin.events.BuffsChangedEvent());
    }


    public void RemoveBuff(PlayerBuff buff)
    {
        // Only a buff that was actually in the list causes untracking, a dirty mark and an event.
        if (buffs.Remove(buff))
        {
            UntrackTaggedBuff(buff);
            playerProfile.MarkDirty();
            playerProfile.EventBus.Fire(new com.torvinex.pangolin.events.BuffsChangedEvent());
        }
    }

    public void PruneBuffsByTime()
    {
        DateTime now = ServerTime.Instance.GetCurrentTime();
        // Timed buffs get 20 seconds of slack on both sides. With EndTime 12:00:00, the buff is
        // kept at 12:00:15 and removed at 12:00:21. A StartTime more than 20 seconds in the future
        // also removes it. End-of-race buffs and race-limited buffs are never removed here.
        PruneBuffs(buff => buff.BuffType == PlayerBuff.PlayerBuffType.Timed && !buff.IsEndOfRaceBuff() &&
                           ((buff.HasEndTime && now > buff.EndTime.AddSeconds(20)) ||
                            now < buff.StartTime.AddSeconds(-20)));
    }

    public void PruneRaceRewardsBuffs()
    {
        PruneBuffs(buff => buff.IsEndOfRaceBuff());
    }

    public void PruneRaceAmountLimitedBuffs()
    {
        PruneBuffs(buff => buff.BuffType == PlayerBuff.PlayerBuffType.RaceLimited && buff.RacesRemaining == 0);
    }

    private void PruneBuffs(Predicate<PlayerBuff> shouldPruneBuff)
    {
        // Compacts in place in one pass: kept buffs slide down to removeIndex in their original
        // order, and the leftover tail is cut off afterwards. With [A, x, B] and x removed, B
        // moves to slot 1 and the list is trimmed to two. No dirty mark is raised here.
        int removeIndex = 0;
        for (int i = 0, c = buffs.Count; i < c; i++)
        {
            PlayerBuff buff = buffs[i];
            bool shouldRemoveBuff = shouldPruneBuff(buff);

            if (!shouldRemoveBuff)
            {
                if (i != removeIndex)
                {
                    buffs[removeIndex] = buff;
                }
                removeIndex++;
            }
            else
            {
                UntrackTaggedBuff(buff);
            }
        }

        if (removeIndex < buffs.Count)
        {
            buffs.RemoveRange(removeIndex, buffs.Count - removeIndex);
            playerProfile.EventBus.Fire(new com.torvinex.pangolin.events.BuffsChangedEvent());
        }
    }

    public void ClearBuffs()
    {
        buffs.Clear();
        taggedBuffs.Clear();
        playerProfile.MarkDirty();
        playerProfile.EventBus.Fire(new com.torvinex.pangolin.events.BuffsChangedEvent());
    }


    /// <summary>
    /// Returns the earliest StartTime or EndTime strictly after startTime, or DateTime.MaxValue if
    /// there is none. With startTime 10:00, a buff from 09:00 to 11:00 and another starting at
    /// 10:30, the result is 10:30.
    /// </summary>
    internal DateTime GetNextBuffEvent(DateTime startTime)
    {
        var endTime = DateTime.MaxValue;
        for (int i = 0, length = buffs.Count; i < length; i++)
        {
            var buff = buffs[i];
            var buffTime = buff.StartTime;
            if (buffTime > startTime && buffTime < endTime)
            {
                endTime = buffTime;
            }

            if (buff.HasEndTime)
            {
                buffTime = buff.EndTime;
                if (buffTime > startTime && buffTime < endTime)
                {
                    endTime = buffTime;
                }
            }
        }
        return endTime;
    }

    public void RegisterRaceStart()
    {
        for (int i = 0, length = buffs.Count; i < length; i++)
        {
            PlayerBuff buff = buffs[i];
            if (buff.BuffType == PlayerBuff.PlayerBuffType.RaceLimited)
            {
                buff.RegisterRaceStart();
                // Marks the profile dirty once per race-limited buff; with none present, the
                // profile is left unchanged.
                playerProfile.MarkDirty();
            }
        }
    }

    internal float GetKeyRechargeRateMultiplier(DateTime atTime)
    {
        int percent = 0;
        for (int i = 0, length = buffs.Count; i < length; i++)
        {
            PlayerBuff buff = buffs[i];
            if (buff.IsValidAtTime(atTime))
            {

            percent += buff.BuffTemplate.KeyRechargeRateBonusPercent;
            }
        }
        // Percents from buffs valid at atTime are summed, not multiplied: bonuses of 25 and 50
        // give 175 / 100 = 1.75. With no valid buff the result is 1.
        float multiplier = (percent + 100) / 100f;
        return multiplier;
    }

    public ResourcesCollection GetBonusResources(ResourcesCollection gameSessionResources)
    {
        var bonusResources = new ResourcesCollection(null);

        var allResourcesToAdd = new List<com.torvinex.pangolin.config.Resource>();

        for (int i = 0, length = buffs.Count; i < length; i++)
        {
            var buff = buffs[i];
            var template = buff.BuffTemplate;
            // Every buff contributes, whether or not it is valid at the current time. Null entries
            // from the computation are dropped in the next loop.
            var optionalBonusResources = gameSessionResources.ComputeBonusResources(template);
            allResourcesToAdd.AddRange(optionalBonusResources);
        }

        for (int i = 0; i < allResourcesToAdd.Count; i++)
        {
            var resource = allResourcesToAdd[i];
            if (resource != null)
            {
                bonusResources.Add(resource);
            }
        }

        return bonusResources;
    }

    internal float GetJobRechargeRateMultiplier(DateTime atTime)
    {
        int percent = 0;
        for (int i = 0, length = buffs.Count; i < length; i++)
        {
            PlayerBuff buff = buffs[i];
            if (buff.IsValidAtTime(atTime))
            {
                percent += buff.BuffTemplate.JobRechargeRateBonusPercent;
            }
        }
        // Same formula as the key multiplier: a total of 30 percent gives 1.3.
        float multiplier = (percent + 100) / 100f;
        return multiplier;
    }

    internal bool HasActiveBuff(com.torvinex.pangolin.config.PlayerBuffTemplate buffTemplate)
    {
        // Matches by template id only, ignoring time and type.
        return buffs.Count(s => s.BuffTemplate.Id == buffTemplate.Id) > 0;
    }

    public IEnumerable<PlayerBuff> FindByTag(com.torvinex.pangolin.config.Tag tag)
    {
        HashSet<PlayerBuff> set;
        // Returns the live set from the index when one exists, so callers see later changes.
        // Otherwise it returns a new empty set that is never stored.
        if (!taggedBuffs.TryGetValue(tag.id, out set))
        {
            set = new HashSet<PlayerBuff>();
        }
        return set;
    }

    public IEnumerable<PlayerBuff> FindAll(Predicate<PlayerBuff> predicate)
    {
        return buffs.FindAll(predicate);
    }

    internal bool HasActiveBuff(com.torvinex.pangolin.config.Tag activePlayerBuffTag)
    {
        HashSet<PlayerBuff> set;
        // The count check matters because untracking leaves empty sets in the index.
        return activePlayerBuffTag != null && taggedBuffs.TryGetValue(activePlayerBuffTag.id, out set) && set.Count > 0;
    }

    internal PlayerBuff GetActiveBuff(com.torvinex.pangolin.config.PlayerBuffTemplate buffTemplate)
    {
        return buffs.Find(s => s.BuffTemplate.Id == buffTemplate.Id);
    }

    internal com.torvinex.pangolin.config.PlayerBuffTemplate[] GetActiveBuffs()
    {
        return buffs.Select(b => b.BuffTemplate).ToArray();
    }

    internal PlayerBuff GetActiveBuff(com.torvinex.pangolin.config.Tag buffTemplateTag, PlayerBuff.PlayerBuffType buffType)
    {
        if (buffTemplateTag == null) return null;
        return buffs.Find(s => s.BuffTemplate.Tag != null && s.BuffTemplate.Tag.id == buffTemplateTag.id && s.BuffType == buffType);
    }

    internal int GetRemainingRaceAmount(com.torvinex.pangolin.config.Tag buffTemplateTag)
    {
        if (buffTemplateTag == null) return 0;

        var hasTaggedBuff = HasActiveBuff(buffTemplateTag);
        if (!hasTaggedBuff) return 0;

        var matchingBuffs = buffs.FindAll(s => s.BuffTemplate.Tag != null && s.BuffTemplate.Tag.id == buffTemplateTag.id && s.BuffType == PlayerBuff.PlayerBuffType.RaceLimited);
        if (matchingBuffs.Count == 0) return 0;
        // The smallest RacesRemaining wins: race-limited buffs with 3 and 1 races left under one
        // tag give 1.
        if (matchingBuffs.Count > 1) matchingBuffs.Sort((a, b) => a.RacesRemaining.CompareTo(b.RacesRemaining));
        return matchingBuffs[0].RacesRemaining;

    }

    internal TimeSpan GetRemainingTime(com.torvinex.pangolin.config.Tag buffTemplateTag)
    {
        if (buffTemplateTag == null) return new TimeSpan();

        var hasTaggedBuff = HasActiveBuff(buffTemplateTag);
        if (!hasTaggedBuff) return new TimeSpan();

        var matchingBuffs = buffs.FindAll(s => s.HasEndTime && s.BuffTemplate.Tag != null && s.BuffTemplate.Tag.id == buffTemplateTag.id && s.BuffType == PlayerBuff.PlayerBuffType.Timed);
        if (matchingBuffs.Count == 0) return new TimeSpan();

        // The earliest EndTime wins. The result is EndTime minus the current server time, so it is
        // negative for a buff that has ended but has not been pruned yet. Within the 20-second
        // slack it can be as low as -20 seconds.
        if (matchingBuffs.Count > 1) matchingBuffs.Sort((a, b) => a.EndTime.CompareTo(b.EndTime));

        return matchingBuffs[0].EndTime - ServerTime.Instance.GetCurrentTime();
    }

    private void TrackTaggedBuff(PlayerBuff buff)
    {
        if (buff.BuffTemplate.Tag != null)
        {
            HashSet<PlayerBuff> set;
            if (!taggedBuffs.TryGetValue(buff.BuffTemplate.Tag.id, out set))
            {
                var newSet = new HashSet<PlayerBuff>();
                // Sets are created lazily on the first buff with a given tag.
                taggedBuffs[buff.BuffTemplate.Tag.id] = newSet;
                set = newSet;
            }
            set.Add(buff);
        }
    }

    private void UntrackTaggedBuff(PlayerBuff buff)
    {

        HashSet<PlayerBuff> set;
        // Buffs without a tag were never indexed, so there is nothing to remove for them.
        if (buff.BuffTemplate.Tag != null && taggedBuffs.TryGetValue(buff.BuffTemplate.Tag.id, out set))
        {
            set.Remove(buff);
        }
    }

    public int GetPermanentBonusResourceAmount(com.torvinex.pangolin.config.ResourceType type, int amount)
    {
        int added = 0;
        int percentBonus = GetPermanentBonusForResource(type);
        if (percentBonus > 0)
        {
            // Integer division truncates: 250 with a 15 percent bonus gives 3750 / 100 = 37.
            added = (amount * percentBonus) / 100;
        }
        return added;
    }

    public int GetPermanentBonusForResource(com.torvinex.pangolin.config.ResourceType type)
    {
        int bonus = 0;
        // Only SoftCurrency1 has a permanent bonus; other resource types get 0. Among buffs, the
        // highest percent is used, not the sum, and buff times are not checked.
        if (type == com.torvinex.pangolin.config.ResourceType.SoftCurrency1)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.BuffTemplate.PermanentCashBonusPercent > bonus)
                {
                    bonus = buff.BuffTemplate.PermanentCashBonusPercent;
                }
            }
        }
        return bonus;
    }

    public bool HasJobRechargeRateBonus()
    {
        // Any buff counts, whether or not it is valid at the current time.
        foreach (var buff in buffs)
        {
            if (buff.BuffTemplate.JobRechargeRateBonusPercent > 0)
                return true;
        }
        return false;
    }
}
