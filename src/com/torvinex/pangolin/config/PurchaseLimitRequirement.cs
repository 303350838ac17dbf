/*
 * A Requirement with no fields of its own: Write adds an empty block under key 9 after the base
 * fields, and ReadKey skips every key inside it.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class PurchaseLimitRequirement : Requirement {
		private bool _rwself;
		
		public PurchaseLimitRequirement() {
		}
		
		public PurchaseLimitRequirement(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 9) {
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
				_output.Write(9, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
