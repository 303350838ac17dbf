using System;
using System.Collections.Generic;
using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scrolling list of shop items.
/// </summary>
public class ShopItemList : MonoBehaviour
{
	public void SetInitialScrollToItem(ShopItemTemplate item)
	{
	}

	/// <summary>
	/// One entry per item, a button named after its id, in the items' Order, labelled with its name and
	/// price; tapping an entry hands its item to onBuy.
	/// </summary>
	public void Show(IEnumerable<ShopItemTemplate> items, Action<ShopItemTemplate> onBuy)
	{
		List<ShopItemTemplate> sorted = new List<ShopItemTemplate>(items);
		sorted.Sort((a, b) => a.Order.CompareTo(b.Order));
		foreach (ShopItemTemplate item in sorted)
		{
			ShopItemTemplate entryItem = item;
			GameObject entry = new GameObject(item.Id);
			entry.transform.SetParent(transform, false);
			entry.AddComponent<Text>().text = item.Name.Tran() + " - " + GetPriceText(item);
			entry.AddComponent<Button>().onClick.AddListener(() => onBuy(entryItem));
		}
	}

	/// <summary>
	/// The store's price for an in-app purchase, otherwise the item's cost.
	/// </summary>
	public static string GetPriceText(ShopItemTemplate item)
	{
		InAppPurchaseChestTemplate iapChest = App.Instance.Profile.Shop.GetIapChestTemplate(item);
		if (iapChest != null && iapChest.sku != null)
		{
			return iapChest.sku.GetPriceStr();
		}
		return item.Cost == null ? Lang.Tran("shop-free", "Free") : item.Cost.amount + " " + item.Cost.type;
	}
}
