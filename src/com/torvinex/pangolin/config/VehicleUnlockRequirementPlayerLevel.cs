/*
 * An unlock rule holding one player level, stored as key 1 only when nonzero, so a missing key
 * reads back as 0.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class VehicleUnlockRequirementPlayerLevel : RakshaItem {
		[DefaultValue(0)]
		public int level = 0;
		
		public VehicleUnlockRequirementPlayerLevel() {
		}
		
		public VehicleUnlockRequirementPlayerLevel(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					level = _input.ReadInt();
					break;
				default:
					// Other keys are skipped, so extra data still loads.
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(level != 0) _output.Write(1, level);
		}
	}
}
