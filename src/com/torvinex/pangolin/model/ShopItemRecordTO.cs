/*
 * Tracks one shop item offer: its id, its show date, the index of the IAP chest on offer, and
 * whether it was removed on purchase. GetCurrentIapChest resolves that index against the game
 * config.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class ShopItemRecordTO : RakshaItem {
		[DefaultValue("")]
		public string shopItemId = string.Empty;
		[DefaultValue(0L)]
		public long showDate = 0L;
		[DefaultValue(0)]
		public int chestIndex = 0;
		[DefaultValue(false)]
		public bool removedBecausePurchased = false;
		
		public ShopItemRecordTO() {
		}
		
		public ShopItemRecordTO(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// The IAP chest the shop item currently offers; chestIndex is clamped to the item's chest list.
		/// </summary>
		public InAppPurchaseChestTemplate GetCurrentIapChest() {
			// Returns null when this lookup gives null or the item lists no chests.
			ShopItemTemplate shopItem = GetDb<GameConfig>().GetShopItemById(shopItemId);
			if (shopItem == null || shopItem.IapChest == null || shopItem.IapChest.Length == 0) {
				return null;
			}
			// Example with three chests: chestIndex 5 gives Min(5, 2) = 2, the last chest, and
			// chestIndex -1 gives Max(0, -1) = 0, the first.
			return shopItem.IapChest[System.Math.Max(0, System.Math.Min(chestIndex, shopItem.IapChest.Length - 1))];
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					shopItemId = _input.ReadString();
					break;
				case 2:
					showDate = _input.ReadLong();
					break;
				case 3:
					chestIndex = _input.ReadInt();
					break;
				case 4:
					removedBecausePurchased = _input.ReadBool();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(shopItemId)) _output.Write(1, shopItemId);
			if(showDate != 0L) _output.Write(2, showDate);
			if(chestIndex != 0) _output.Write(3, chestIndex);
			if(removedBecausePurchased != false) _output.Write(4, removedBecausePurchased);
		}
	}
}
