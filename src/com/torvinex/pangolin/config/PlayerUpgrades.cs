/*
 * Groups a set of upgrade options under an id; the id is always written as key 1 and the option
 * array as key 2 when not null.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class PlayerUpgrades : RakshaItem {
		public string id = string.Empty;
		public UpgradeItem[] upgradeOptions = new UpgradeItem[] {};
		
		public PlayerUpgrades() {
		}
		
		public PlayerUpgrades(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					// Each element is read as an UpgradeItem, which handles its own keys.
					upgradeOptions = (UpgradeItem[])_input.ReadObjects(typeof(UpgradeItem));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(upgradeOptions != null) _output.Write(2, upgradeOptions);
		}
	}
}
