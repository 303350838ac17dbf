/// <summary>
/// The shop screen.
/// </summary>
public class ShopMenu : BaseDialog
{
	public ShopItemList ItemList;

	/// <summary>
	/// Where the player came from when opening the shop, for purchase analytics.
	/// </summary>
	public string TrafficSource { get; private set; }

	public void SetTrafficSource(string trafficSource)
	{
		TrafficSource = trafficSource;
	}
}
