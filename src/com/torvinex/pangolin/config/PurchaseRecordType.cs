/*
 * Kinds of purchase record, keyed by shop item id or IAP chest id.
 */
namespace com.torvinex.pangolin.config {
	public enum PurchaseRecordType {
		ShopItemId,
		IAPChestId
	}
}
