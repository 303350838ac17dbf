using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.iap
{
	/// <summary>
	/// The store of the platform the app runs on.
	/// </summary>
	public interface IIapPlatform
	{
		/// <summary>
		/// The store's product id for the sku; empty when the store does not sell it.
		/// </summary>
		string GetPlatformSku(InAppPurchaseSkuTemplate sku);
		string GetStoreId();
		string GetStorePublicKey();
		StoreType GetStoreType();
	}
}
