/*
 * Serializes one purchase verdict as keys 1 to 6: the result, a retry flag, and the sku, chest,
 * shop item and transaction ids. Write drops any value equal to its default, so an accepted
 * purchase with no retry and only a sku set carries key 3 alone.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// The server's verdict on one purchase in a receipt.
	/// </summary>
	public partial class ConsumePurchaseResult : RakshaItem {
		[DefaultValue(PurchaseResult.Accepted)]
		public PurchaseResult result = PurchaseResult.Accepted;
		[DefaultValue(false)]
		public bool retry = false;
		[DefaultValue("")]
		public string skuId = string.Empty;
		[DefaultValue("")]
		public string inAppPurchaseChestId = string.Empty;
		[DefaultValue("")]
		public string shopItemId = string.Empty;
		[DefaultValue("")]
		public string transactionId = string.Empty;
		
		public ConsumePurchaseResult() {
		}
		
		public ConsumePurchaseResult(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// Casts the int to PurchaseResult without a range check, so an unknown number
					// becomes an undefined enum value.
					result = (PurchaseResult)_input.ReadInt();
					break;
				case 2:
					retry = _input.ReadBool();
					break;
				case 3:
					skuId = _input.ReadString();
					break;
				case 4:
					inAppPurchaseChestId = _input.ReadString();
					break;
				case 5:
					shopItemId = _input.ReadString();
					break;
				case 6:
					transactionId = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// Accepted is the default, so a missing key 1 reads back as Accepted; any other result
			// is written.
			if(result != PurchaseResult.Accepted) _output.Write(1, (int)result);
			if(retry) _output.Write(2, retry);
			if(!string.IsNullOrEmpty(skuId)) _output.Write(3, skuId);
			if(!string.IsNullOrEmpty(inAppPurchaseChestId)) _output.Write(4, inAppPurchaseChestId);
			if(!string.IsNullOrEmpty(shopItemId)) _output.Write(5, shopItemId);
			if(!string.IsNullOrEmpty(transactionId)) _output.Write(6, transactionId);
		}
	}
}
