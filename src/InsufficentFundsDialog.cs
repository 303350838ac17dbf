using System;
using com.torvinex.pangolin.config;

/// <summary>
/// Offers the player a way to buy what they are short of.
/// </summary>
public static class InsufficentFundsDialog
{
	/// <summary>
	/// Whether the shop has an upsell item that covers what the player is short of for cost.
	/// </summary>
	public static bool CanPromptPurchase(Resource cost)
	{
		return GetUpsellItem(cost) != null;
	}

	/// <summary>
	/// Shows the purchase offer; onPurchased runs after a purchase, onCancelled when closed without one.
	/// </summary>
	public static void DoPromptPurchase(Resource cost, Action onPurchased, Action onCancelled)
	{
		ShopItemTemplate item = GetUpsellItem(cost);
		BasicDialog.AppendSequence(Lang.Tran("insufficientfunds-message", "Resource", cost.type.ToString(), "Not enough [Resource]! Get more?"), false, new BasicDialog.Button[] {
			new BasicDialog.Button { Text = item.Name.Tran() + " - " + ShopItemList.GetPriceText(item), IsClose = true, Action = () => {
				if (App.Instance.Profile.BuyShopItem(item, OpTypes.Real, "insufficient_funds") == PlayerProfile.BuyResult.Success)
				{
					onPurchased();
				}
				else
				{
					onCancelled();
				}
			}},
			new BasicDialog.Button { Text = Lang.Tran("button-cancel", "Cancel"), IsClose = true, Action = onCancelled }
		});
	}

	/// <summary>
	/// The smallest upsell item that covers the shortfall, cost's amount less what the player holds.
	/// </summary>
	private static ShopItemTemplate GetUpsellItem(Resource cost)
	{
		PlayerProfile profile = App.Instance.Profile;
		return profile.Shop.GetFirstInsufficientFundsItem(cost.type, cost.amount - profile.Resources.Get(cost.type));
	}
}
