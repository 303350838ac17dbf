/*
 * Counts purchases of one item: its id, its record type, how many times it was bought and the last
 * purchase time. ReadKey reads them by key, and Write writes each one only when it is not the
 * default.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class PurchaseRecord : RakshaItem {
		[DefaultValue("")]
		public string ShopItemId = string.Empty;
		[DefaultValue(PurchaseRecordType.ShopItemId)]
		public PurchaseRecordType RecordItemType = PurchaseRecordType.ShopItemId;
		[DefaultValue(0)]
		public int PurchaseCount = 0;
		[DefaultValue(0L)]
		public long LastPurchaseTs = 0L;
		
		public PurchaseRecord() {
		}
		
		public PurchaseRecord(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					ShopItemId = _input.ReadString();
					break;
				case 2:
					// The type arrives as an unsigned number cast to PurchaseRecordType. Write
					// leaves out ShopItemId, the default, so a fresh record reads back as
					// ShopItemId when key 2 is absent.
					RecordItemType = (PurchaseRecordType)_input.ReadUint();
					break;
				case 3:
					PurchaseCount = _input.ReadInt();
					break;
				case 4:
					LastPurchaseTs = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(ShopItemId)) _output.Write(1, ShopItemId);
			if(RecordItemType != PurchaseRecordType.ShopItemId) _output.Write(2, (uint)RecordItemType);
			if(PurchaseCount != 0) _output.Write(3, PurchaseCount);
			if(LastPurchaseTs != 0L) _output.Write(4, LastPurchaseTs);
		}
	}
}
