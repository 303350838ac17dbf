/*
 * Holds one stat threshold, a StatType and a float, stored as key 1 for the stat and key 2 for the
 * value. Write leaves each field out when it holds its default, and a fresh object already starts
 * with that default.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class VehicleUnlockRequirementStat : RakshaItem {
		[DefaultValue(StatType.None)]
		public StatType stat = StatType.None;
		[DefaultValue(0f)]
		public float value = 0f;
		
		public VehicleUnlockRequirementStat() {
		}
		
		public VehicleUnlockRequirementStat(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					stat = (StatType)_input.ReadUint();
					break;
				case 2:
					value = _input.ReadFloat();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(stat != StatType.None) _output.Write(1, (uint)stat);
			if(value != 0f) _output.Write(2, value);
		}
	}
}
