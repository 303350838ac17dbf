/*
 * Serializes an event id, a mission id and an optional profile as keys 1 to 3. Empty strings and a
 * null profile are left out on write, and reading leaves any absent key at its empty or null
 * default.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// A finished event mission with the profile after it.
	/// </summary>
	public partial class CompleteEventMissionReq : RakshaItem {
		[DefaultValue("")]
		public string eventId = string.Empty;
		[DefaultValue("")]
		public string missionId = string.Empty;
		[DefaultValue(null)]
		public UserProfileTO userProfile = null;
		
		public CompleteEventMissionReq() {
		}
		
		public CompleteEventMissionReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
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
		}

		/// <summary>
		/// These keys match the inner block keys of PersistedCompleteEventMission, which stores the
		/// same three fields.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(eventId)) _output.Write(1, eventId);
			if(!string.IsNullOrEmpty(missionId)) _output.Write(2, missionId);
			if(userProfile != null) _output.Write(3, userProfile, encodeType:true);
		}
	}
}
