using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DroneChargeSystemItem : RakshaItem {
		[DefaultValue(UpgradeType.None)]
		public UpgradeType upgradeType = UpgradeType.None;
		
		public DroneChargeSystemItem() {
		}
		
		public DroneChargeSystemItem(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					upgradeType = (UpgradeType)_input.ReadUint();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(upgradeType != UpgradeType.None) _output.Write(1, (uint)upgradeType);
		}
	}
}
