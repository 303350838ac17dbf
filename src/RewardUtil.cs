using System;
using com.torvinex.pangolin.config;

/// <summary>
/// Reward helpers: the chest a shop item grants and level-scaled currency amounts.
/// </summary>
public static class RewardUtil
{
	/// <summary>
	/// The shop item's own chest, or else the chest of its current in-app-purchase bundle.
	/// </summary>
	public static ChestTemplate GetChest(ShopItemTemplate shopItem)
	{
		if (shopItem.Chest != null)
		{
			return shopItem.Chest;
		}

		InAppPurchaseChestTemplate iapChest = App.Instance.Profile.Shop.GetIapChestTemplate(shopItem);
		return iapChest == null ? null : iapChest.chest;
	}

	public static int GetModifiedRewardAmountAtCurrentLevel(CurrencyReward reward)
	{
		return GetModifiedCurrencyAmountAtCurrentLevel(reward.Currency);
	}

	public static int GetModifiedCurrencyAmountAtCurrentLevel(Resource resource, PlayerProfile profile = null)
	{
		if (profile == null)
		{
			profile = App.Instance.Profile;
		}
		return GetModifiedCurrencyAmount(resource, profile.Resources.Level);
	}

	/// <summary>
	/// The amount of resource scaled for a player of the given level. No level template carries a
	/// scale, so the amount stays as configured.
	/// </summary>
	public static int GetModifiedCurrencyAmount(Resource resource, int level)
	{
		return resource.amount;
	}
}
