using com.torvinex.pangolin.config;
using UnityEngine.UI;

/// <summary>
/// The shop screen.
/// </summary>
public class ShopMenu : BaseDialog
{
	public ShopItemList ItemList;
	public Button CloseButton;

	/// <summary>
	/// Where the player came from when opening the shop, for purchase analytics.
	/// </summary>
	public string TrafficSource { get; private set; }

	public void SetTrafficSource(string trafficSource)
	{
		TrafficSource = trafficSource;
	}

	/// <summary>
	/// Lists the active shop items, as the prefab's list does in the engine.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		App.Instance.Profile.Shop.PlayerHasSeenOffer();
		ItemList.Show(App.Instance.Profile.Shop.GetActiveShopItems(), Buy);
		CloseButton.onClick.AddListener(Close);
	}

	/// <summary>
	/// Buys the item; an item the player cannot afford leads to the offer of what they are short of,
	/// and buys the item after that purchase.
	/// </summary>
	public void Buy(ShopItemTemplate item)
	{
		if (App.Instance.Profile.BuyShopItem(item, OpTypes.Real, TrafficSource) != PlayerProfile.BuyResult.Error_CannotAfford)
		{
			return;
		}
		if (InsufficentFundsDialog.CanPromptPurchase(item.Cost))
		{
			InsufficentFundsDialog.DoPromptPurchase(item.Cost, () => Buy(item), () => { });
		}
		else
		{
			BasicDialog.AppendSequence(Lang.Tran("shop-cannot-afford", "You can't afford that yet."));
		}
	}
}
