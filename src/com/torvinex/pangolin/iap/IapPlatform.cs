using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using UnityEngine;

namespace com.torvinex.pangolin.iap
{
	/// <summary>
	/// The App Store on iPhone, Google Play everywhere else.
	/// </summary>
	public class IapPlatform : IIapPlatform
	{
		private static bool IsAppStore
		{
			get { return Application.platform == RuntimePlatform.IPhonePlayer; }
		}

		public string GetPlatformSku(InAppPurchaseSkuTemplate sku)
		{
			return IsAppStore ? sku.appStoreSku : sku.googlePlaySku;
		}

		public string GetStoreId()
		{
			return IsAppStore ? "appstore" : "com.google.play";
		}

		/// <summary>
		/// No store key is configured; purchases are not verified on the device.
		/// </summary>
		public string GetStorePublicKey()
		{
			return string.Empty;
		}

		public StoreType GetStoreType()
		{
			return IsAppStore ? StoreType.AppStore : StoreType.GooglePlay;
		}
	}
}
