namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// The server accepted a store purchase.
	/// </summary>
	public class PurchaseConsumedEvent
	{
		public string chestId;
		public string skuId;
		public string shopItemId;
	}
}
