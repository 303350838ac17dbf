/*
 * Ties a drone's charge to an upgrade type and a charge time; the upgrade type is sent as a uint
 * and skipped when None, and the time is skipped when 0.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DroneChargeSystemItem : RakshaItem {
		[DefaultValue(UpgradeType.None)]
		public UpgradeType upgradeType = UpgradeType.None;
		/// <summary>
		/// Seconds of racing that fill the charge at upgrade level 0.
		/// </summary>
		[DefaultValue(0f)]
		public float chargeTime = 0f;
		
		public DroneChargeSystemItem() {
		}
		
		public DroneChargeSystemItem(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// Any uint is cast to UpgradeType without checking that it names a member.
					upgradeType = (UpgradeType)_input.ReadUint();
					break;
				case 2:
					chargeTime = _input.ReadFloat();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(upgradeType != UpgradeType.None) _output.Write(1, (uint)upgradeType);
			if(chargeTime != 0f) _output.Write(2, chargeTime);
		}
	}
}
