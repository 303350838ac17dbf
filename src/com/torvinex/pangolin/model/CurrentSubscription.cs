/*
 * Holds a subscription's order id, config id and three timestamps. ReadKey reads them by key, and
 * Write writes each one only when it is not empty or zero.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class CurrentSubscription : RakshaItem {
		[DefaultValue("")]
		public string orderId = string.Empty;
		[DefaultValue("")]
		public string subscriptionConfig_id = string.Empty;
		[DefaultValue(0L)]
		public long subscriptionStartTimestamp = 0L;
		[DefaultValue(0L)]
		public long subscriptionExpiryTimestamp = 0L;
		[DefaultValue(0L)]
		public long lastRedeemTimestamp = 0L;
		
		public CurrentSubscription() {
		}
		
		public CurrentSubscription(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					orderId = _input.ReadString();
					break;
				case 2:
					subscriptionConfig_id = _input.ReadString();
					break;
				// The three timestamps are read with ReadLongZ and written with WriteZ, unlike the
				// ReadLong and Write pair the other records use. A change on one side needs the
				// same change on the other, or the values read back differ from those written.
				case 3:
					subscriptionStartTimestamp = _input.ReadLongZ();
					break;
				case 4:
					subscriptionExpiryTimestamp = _input.ReadLongZ();
					break;
				case 5:
					lastRedeemTimestamp = _input.ReadLongZ();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// A timestamp of 0 is not written, and a fresh instance reads it back as its initial 0.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(orderId)) _output.Write(1, orderId);
			if(!string.IsNullOrEmpty(subscriptionConfig_id)) _output.Write(2, subscriptionConfig_id);
			if(subscriptionStartTimestamp != 0L) _output.WriteZ(3, subscriptionStartTimestamp);
			if(subscriptionExpiryTimestamp != 0L) _output.WriteZ(4, subscriptionExpiryTimestamp);
			if(lastRedeemTimestamp != 0L) _output.WriteZ(5, lastRedeemTimestamp);
		}
	}
}
