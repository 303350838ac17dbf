/*
 * Three payload classes: two carry a shop item id, and the third carries nothing.
 */
namespace com.torvinex.pangolin.events
{
	public class ShopItemActivatedEvent
	{
		public string shopItemId;
	}

	public class ShopItemRemovedEvent
	{
		public string shopItemId;
	}

	public class ShopItemNotificationUpdate
	{
	}
}
