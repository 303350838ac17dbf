/*
 * Holds one UpgradeType, armorUpgrade, stored as an unsigned integer under key 1.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class LevelSystemItem : RakshaItem {
		[DefaultValue(UpgradeType.None)]
		public UpgradeType armorUpgrade = UpgradeType.None;
		
		public LevelSystemItem() {
		}
		
		public LevelSystemItem(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// The uint is cast straight to UpgradeType with no range check.
					armorUpgrade = (UpgradeType)_input.ReadUint();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// None is left out, and ReadKey then keeps the None initialiser.
			if(armorUpgrade != UpgradeType.None) _output.Write(1, (uint)armorUpgrade);
		}
	}
}
