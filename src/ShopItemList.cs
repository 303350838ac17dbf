using com.torvinex.pangolin.config;
using UnityEngine;

/// <summary>
/// The scrolling list of shop items.
/// </summary>
public class ShopItemList : MonoBehaviour
{
	/// <summary>
	/// The item the list scrolls to when it first shows.
	/// </summary>
	public ShopItemTemplate InitialScrollItem { get; private set; }

	public void SetInitialScrollToItem(ShopItemTemplate item)
	{
		InitialScrollItem = item;
	}
}
