/*
 * Pickup definition read and written as numbered keys. ReadKey and Write must agree on each
 * number, and Write omits fields that hold their default, so a missing key leaves the field as
 * initialized.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class PickupTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(UpgradeType.None)]
		public UpgradeType upgradeRef = UpgradeType.None;
		public PickupLevelItem[] pickupLevels = new PickupLevelItem[] {};
		[DefaultValue(0f)]
		public float worldSize = 0f;
		
		public PickupTemplate() {
		}
		
		public PickupTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					// Enums travel as uint, so the member order of UpgradeType fixes the stored
					// values; None is omitted on write.
					upgradeRef = (UpgradeType)_input.ReadUint();
					break;
				case 3:
					pickupLevels = (PickupLevelItem[])_input.ReadObjects(typeof(PickupLevelItem));
					break;
				case 4:
					worldSize = _input.ReadFloat();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(upgradeRef != UpgradeType.None) _output.Write(2, (uint)upgradeRef);
			if(pickupLevels != null) _output.Write(3, pickupLevels);
			if(worldSize != 0f) _output.Write(4, worldSize);
		}
	}
}
