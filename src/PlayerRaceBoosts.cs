/*
 * Tracks which race boosts the player has picked, by template id, and spends them when a race
 * starts. Each selection change marks the profile dirty, and every SetSelected call fires
 * RaceBoostSelected on the profile bus. ApplySelectedBoosts charges one unit of each boost's
 * quantityCurrency, adds its buff and sound, and drops boosts the player can no longer pay for.
 * ApplySelectedBoostsForContinue re-adds only reactivateOnContinue boosts without charging. The id
 * list round-trips through UserProfileTO.SelectedBoosts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;

public class PlayerRaceBoosts : IProfileComponent
{
    PlayerProfile playerProfile;
    /// <summary>
    /// Template ids in selection order; an id stays listed even when the player can't currently
    /// afford it, so affordability is checked at read time.
    /// </summary>
    readonly List<string> selectedBoosts = new List<string>();

    public PlayerRaceBoosts(PlayerProfile playerProfile)
    {
        this.playerProfile = playerProfile;
    }

    public void Dispose()
    {
    }

    public bool IsSelected(RaceBoostTemplate boostTemplate)
    {
        // A boost counts as selected only if its id is listed and the player holds at least one
        // unit of its quantityCurrency.
        return boostTemplate != null && selectedBoosts.Contains(boostTemplate.id) && HaveAnyBoosts(boostTemplate);
    }

    public bool IsSelectedByQuantityResource(ResourceType quantity)
    {
        // Unlike IsSelected, this ignores whether the player can pay; ids missing from config are
        // skipped.
        foreach (string s in selectedBoosts)
        {
            RaceBoostTemplate template = GameConfigHandler.Instance.Data.GetRaceBoostTemplateById(s);
            if (template != null)
            {
                if (template.quantityCurrency == quantity)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool HaveAnyBoosts(RaceBoostTemplate boostTemplate)
    {
        return playerProfile.Resources.CanAfford(boostTemplate.quantityCurrency, 1);
    }

    public void ToggleBoost(RaceBoostTemplate boostTemplate)
    {
        // Toggles against IsSelected, which includes affordability: a listed but unaffordable
        // boost reads as unselected, so toggling asks to select it; since the id is already
        // listed, only the event fires.
        bool currentValue = IsSelected(boostTemplate);
        SetSelected(boostTemplate, !currentValue);
    }

    void SetSelected(RaceBoostTemplate boostTemplate, bool set)
    {
        if (set)
        {
            if (boostTemplate != null && !selectedBoosts.Contains(boostTemplate.id))
            {
                selectedBoosts.Add(boostTemplate.id);
                playerProfile.MarkDirty();
            }
        }
        else
        {
            if (boostTemplate != null && selectedBoosts.Remove(boostTemplate.id))
            {
                playerProfile.MarkDirty();
            }
        }

        // Fires on every call, even when the list did not change or the template is null.
        playerProfile.EventBus.Fire(new RaceBoostSelected { template = boostTemplate, isSelected = set });
    }

    public void ApplySelectedBoosts(GameSessionModel gameSession)
    {
        for (int i = 0; i < selectedBoosts.Count; i++)
        {
            string s = selectedBoosts[i];
            RaceBoostTemplate template = GameConfigHandler.Instance.Data.GetRaceBoostTemplateById(s);
            // Each boost costs one unit of its quantityCurrency per race.
            if (template != null && playerProfile.Resources.CanAfford(template.quantityCurrency, 1))
            {
                if (template.raceBuff != null)
                {
                    gameSession.PlayerVehicle.Buffs.AddBuff(template.raceBuff);
                }
                if (!string.IsNullOrEmpty(template.applySound))
                {
                    App.Instance.Sound.Play(template.applySound);
                }
                playerProfile.Resources.Spend(template.quantityCurrency, 1);
                Logger.InfoCh("RaceBoost", "Activated race boost", s, "with buff", template.raceBuff_id, "for one", template.quantityCurrency);
            }
            else
            {
                Logger.WarnCh("RaceBoost", "Can't afford race boost,", s, ", or it's missing");
                // Unaffordable or unknown boosts are removed; i-- keeps the index on the element
                // that slid into this slot. With [a, b, c] and b failing at i = 1, b is removed, i
                // becomes 0, the loop makes it 1, and c is checked next.
                selectedBoosts.RemoveAt(i--);
            }
        }
    }

    /// <summary>
    /// Apply boosts after a player puts money in to continue.
    /// 
    /// Only applies boosts which are flagged for reactivation after a continue.
    /// 
    /// These boosts are applied:
    /// - without deducting from the player's bank
    /// - without confirming they could afford the boost
    /// </summary>
    /// <param name="gameSession"></param>
    public void ApplySelectedBoostsForContinue(GameSessionModel gameSession)
    {
        for (int i = 0; i < selectedBoosts.Count; i++)
        {
            string s = selectedBoosts[i];
            RaceBoostTemplate template = GameConfigHandler.Instance.Data.GetRaceBoostTemplateById(s);
            // Only reactivateOnContinue boosts are reapplied; nothing is spent and the list is
            // left unchanged.
            if (template != null && template.reactivateOnContinue)
            {
                if (template.raceBuff != null)
                {
                    gameSession.PlayerVehicle.Buffs.AddBuff(template.raceBuff);
                }
                if (!string.IsNullOrEmpty(template.applySound))
                {
                    App.Instance.Sound.Play(template.applySound);
                }

                //Shouldn't need to check if the bank can afford this, since they are in
                //the middle of a race and paid to continue.
                //Can't spend either, because they didn't pay for this currency explicitly
                //when continuing the race, and that would un-dirty the game session,
                //which is going to anger the server during the next submit race.

                Logger.InfoCh("RaceBoost", "Reactivated race boost", template.id, "with buff", template.raceBuff_id, "for free");
            }
        }
    }

    public void PopulateFromTO(UserProfileTO userProfile)
    {
        selectedBoosts.Clear();
        // Ids unknown to the current config are dropped with a warning, so PopulateToTO no longer
        // writes them out.
        foreach (string selectedBoostId in userProfile.SelectedBoosts)
        {
            RaceBoostTemplate template = GameConfigHandler.Instance.Data.GetRaceBoostTemplateById(selectedBoostId);
            if (template != null)
            {
                selectedBoosts.Add(template.id);
            }
            else
            {
                Logger.WarnCh("RaceBoost", "Can't find race boost", selectedBoostId, "in the config");
            }
        }
    }

    public void PopulateToTO(UserProfileTO userProfile)
    {
        // ToArray gives the TO its own copy of the ids.
        userProfile.SelectedBoosts = selectedBoosts.ToArray();
    }
}
