/*
 * Serializes the store, currency code, local price, raw receipt JSON and store locale as keys 1 to
 * 5. Values equal to their defaults are left out on write and come back as those defaults on read.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// A store receipt to check and consume.
	/// </summary>
	public partial class ConsumePurchaseReq : RakshaItem {
		[DefaultValue(StoreType.GooglePlay)]
		public StoreType storeType = StoreType.GooglePlay;
		[DefaultValue("")]
		public string currencyCode = string.Empty;
		[DefaultValue("")]
		public string localPrice = string.Empty;
		[DefaultValue("")]
		public string receiptJson = string.Empty;
		[DefaultValue("")]
		public string storeLocale = string.Empty;
		
		public ConsumePurchaseReq() {
		}
		
		public ConsumePurchaseReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// The int is cast straight to StoreType, so a number with no matching member
					// still loads as an undefined enum value instead of failing.
					storeType = (StoreType)_input.ReadInt();
					break;
				case 2:
					currencyCode = _input.ReadString();
					break;
				case 3:
					localPrice = _input.ReadString();
					break;
				case 4:
					receiptJson = _input.ReadString();
					break;
				case 5:
					storeLocale = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// GooglePlay is the default and is not written, so a request for that store carries no
			// key 1 at all.
			if(storeType != StoreType.GooglePlay) _output.Write(1, (int)storeType);
			if(!string.IsNullOrEmpty(currencyCode)) _output.Write(2, currencyCode);
			if(!string.IsNullOrEmpty(localPrice)) _output.Write(3, localPrice);
			if(!string.IsNullOrEmpty(receiptJson)) _output.Write(4, receiptJson);
			if(!string.IsNullOrEmpty(storeLocale)) _output.Write(5, storeLocale);
		}
	}
}
