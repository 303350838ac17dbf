/*
 * Writes the shared base fields and then an empty block under key 11. The block holds nothing, but
 * its key is what ReadAndCreate looks for to pick this type.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// A stored CompleteRestoreAuditCommand; it has no fields of its own.
	/// </summary>
	public partial class PersistedCompleteRestoreAudit : BaseCommsPersistence {
		private bool _rwself;

		public PersistedCompleteRestoreAudit() {
		}

		public PersistedCompleteRestoreAudit(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 11) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			// The inner layer writes no keys, and on read every key inside the block is skipped.
			if(_rwself) {
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(11, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
