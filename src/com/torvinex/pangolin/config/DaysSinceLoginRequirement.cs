/*
 * Adds no fields to Requirement, yet Write still nests an empty block under key 8 after the base
 * fields, and ReadKey takes key 8 as that block, skipping whatever it holds.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DaysSinceLoginRequirement : Requirement {
		private bool _rwself;
		
		public DaysSinceLoginRequirement() {
		}
		
		public DaysSinceLoginRequirement(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 8) {
				// While the flag is up, any call back into ReadKey takes the skip branch; key 8 is
				// checked ahead of base.ReadKey, so the base class cannot use it.
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(8, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
