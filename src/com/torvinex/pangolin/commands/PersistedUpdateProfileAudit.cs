/*
 * Stores a profile send in two layers: the shared base fields, then a block under key 13 holding
 * only the profile under key 1. A null profile leaves the block empty, yet its key still marks the
 * item as this type for ReadAndCreate.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// A stored profile send.
	/// </summary>
	public partial class PersistedUpdateProfileAudit : BaseCommsPersistence {
		private bool _rwself;
		[DefaultValue(null)]
		public UserProfileTO userProfile = null;

		public PersistedUpdateProfileAudit() {
		}

		public PersistedUpdateProfileAudit(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						userProfile = (UserProfileTO)_input.ReadObject(typeof(UserProfileTO));
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 13) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(userProfile != null) _output.Write(1, userProfile, encodeType:true);
			} else {
				// Writes shared keys 1 to 5, then this object again under key 13 with the flag
				// raised, so the nested call takes the inner branch.
				base.Write(_output);
				_rwself = true;
				_output.Write(13, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
