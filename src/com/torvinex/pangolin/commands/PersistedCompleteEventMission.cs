/*
 * Stores an event mission in two layers: the shared fields through the base type, then its own
 * event id, mission id and profile in a block under key 10. The _rwself flag tells ReadKey and
 * Write which layer they are handling, because the block's keys 1 to 3 reuse numbers the base type
 * uses for the id and config versions.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// A stored CompleteEventMissionRpcCommand.
	/// </summary>
	public partial class PersistedCompleteEventMission : BaseCommsPersistence {
		/// <summary>
		/// Set only while this object reads or writes its own block; both methods clear it
		/// afterwards, so the next call starts in the outer layer again.
		/// </summary>
		private bool _rwself;
		[DefaultValue("")]
		public string eventId = string.Empty;
		[DefaultValue("")]
		public string missionId = string.Empty;
		[DefaultValue(null)]
		public UserProfileTO userProfile = null;

		public PersistedCompleteEventMission() {
		}

		public PersistedCompleteEventMission(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						eventId = _input.ReadString();
						break;
					case 2:
						missionId = _input.ReadString();
						break;
					case 3:
						userProfile = (UserProfileTO)_input.ReadObject(typeof(UserProfileTO));
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 10) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				if(!string.IsNullOrEmpty(eventId)) _output.Write(1, eventId);
				if(!string.IsNullOrEmpty(missionId)) _output.Write(2, missionId);
				if(userProfile != null) _output.Write(3, userProfile, encodeType:true);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(10, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}
