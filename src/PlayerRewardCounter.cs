/*
 * Answers how much of a chest's content the player already owns and whether opening a chest would
 * give them anything. All counts come from the profile's Garage and Skins; the component stores
 * nothing itself, so its TO methods are empty. Drone ownership is measured as the highest star
 * count among a drone's upgrades, skin ownership as the number of unlocked entries with the same
 * id.
 */
using System;
using System.Linq;

using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

using UnityEngine;

public class PlayerRewardCounter : IProfileComponent, IRewardCounter
{
    private PlayerProfile profile;
    /// <summary>
    /// CouldApplyReward held as one delegate and reused by the All and Any calls in
    /// CanConsumeChest.
    /// </summary>
    private readonly Func<Reward, bool> couldApplyRewardPredicate;

    public PlayerRewardCounter(PlayerProfile playerProfile)
    {
        this.profile = playerProfile;
        this.couldApplyRewardPredicate = CouldApplyReward;
    }

    public void PopulateFromTO(UserProfileTO userProfile)
    {
    }

    public void PopulateToTO(UserProfileTO userProfile)
    {
    }

    public void Dispose()
    {
    }

    public int GetNumberOfChestItemsConsumed(ChestTemplate chest)
    {
        // Per skin or drone id, the owned count is capped by the chest's total quantity for that
        // id. Example: two SkinRewards for one skin with quantities 1 and 2 sum to 3, and one
        // unlocked copy gives min(1, 3) = 1; a drone at 4 stars against quantity 3 gives 3.
        int skins = chest.GetRewards().OfType<SkinReward>().GroupBy(s => s.Skin_id, s => s).Sum(g =>
            Mathf.Min(CountUnlockedSkins(g.Key), g.Sum(r => r.quantity)));

        int drones = chest.GetRewards().OfType<DroneReward>().GroupBy(s => s.Drone_id, s => s).Sum(g =>
            Mathf.Min(CountUnlockedDrones(g.Key), g.Sum(r => r.quantity)));

        return skins + drones;
    }

    public bool CanConsumeChest(ChestTemplate chest)
    {
        // Normal chests need every reward usable, gacha chests any one; other chest types never
        // count. An empty Normal chest passes because All is true on no items, while an empty
        // gacha chest fails.
        switch (chest.chestType)
        {
            case ChestType.Normal:
                return chest.GetRewards().All(couldApplyRewardPredicate);

            case ChestType.Gacha_Any:
            case ChestType.Gacha_Box:
                return chest.GetRewards().Any(couldApplyRewardPredicate);

            default:
                return false; 
        }
    }

    public bool CouldApplyReward(Reward reward)
    {
        var droneReward = reward as DroneReward;
        if (droneReward != null)
        {
            // Drones are tested with OpTypes.Fake; a drone not yet unlocked still counts as
            // usable, as does a successful star upgrade, while any other result rejects the
            // reward.
            var upgradeDroneStarsResult = profile.Garage.UpgradeDroneStars(droneReward.Drone, OpTypes.Fake);
            if (upgradeDroneStarsResult != PlayerGarage.UpgradeDroneStarsResult.Error_DroneNotUnlocked
                && upgradeDroneStarsResult != PlayerGarage.UpgradeDroneStarsResult.Success)
            {
                return false;
            }
        }
        else
        {
            var skinReward = reward as SkinReward;
            if (skinReward != null)
            {
                // Skins must report Success from the OpTypes.Fake unlock.
                var unlockSkinResult = profile.Skins.UnlockSkin(skinReward.Skin, false, OpTypes.Fake);
                if (unlockSkinResult != PlayerSkins.UnlockSkinResult.Success)
                {
                    return false;
                }
            }
            else
            {
                //We need another condition - applying a buff which just gives
                //money to a user who already has the max permanent cash equal to the reward they are about to get,
                //shouldn't count as being able to consume the chest, because they won't gain anything except
                //the time taken to open the chest
                var playerBuffReward = reward as PlayerBuffReward;
                if (playerBuffReward != null)
                {
                    PlayerBuffTemplate playerBuff = playerBuffReward.PlayerBuff;
                    int currentPermanentBonus = profile.Buffs.GetPermanentBonusForResource(ResourceType.SoftCurrency1);
                    // Rejected when its positive cash bonus percent does not exceed the player's
                    // current permanent SoftCurrency1 bonus, e.g. a 10% buff against a current 10%
                    // or 15% bonus.
                    if (playerBuff != null && playerBuff.PermanentCashBonusPercent > 0 && playerBuff.PermanentCashBonusPercent <= currentPermanentBonus)
                    {
                        return false;
                    }
                }
            }
        }

        // Reward types not matched above, and buff rewards that pass the check, count as usable.
        return true;
    }

    public int GetNumRewards(Reward reward)
    {
        var skinReward = reward as SkinReward;
        if (skinReward != null)
        {
            return CountUnlockedSkins(skinReward.Skin_id);
        }

        var droneReward = reward as DroneReward;
        if (droneReward != null)
        {
            return CountUnlockedDrones(droneReward.Drone_id);
        }

        // Rewards other than skins and drones have no owned count.
        return 0;
    }

    private int CountUnlockedDrones(string droneRewardDroneId)
    {
        var pd = profile.Garage.Drones.Find((d) => (d.Template == droneRewardDroneId));
        if (pd != null && pd.Upgrades != null && pd.Upgrades.Length > 0)
        {
            // Highest stars among the upgrades; a drone not owned or without upgrades gives 0.
            return pd.Upgrades.Max(du => du.stars);
        }
        else
        {
            return 0;
        }
    }

    private int CountUnlockedSkins(string skinRewardSkinId)
    {
        // Counts every matching entry, using an exact, case-sensitive id compare.
        return profile.Skins.UnlockedSkins.Count(us => string.Equals(us.id, skinRewardSkinId, StringComparison.Ordinal));
    }
}
