/*
 * Serializes a league room request as a room id (key 1), a promotion flag (key 2) and a nested
 * profile (key 3); ReadKey and Write must keep these key numbers paired.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Asks for the league room of a room template, as a promotion or a refresh, with the profile.
	/// </summary>
	public partial class UpdateLeagueRoomReq : RakshaItem {
		[DefaultValue("")]
		public string leagueRoomId = string.Empty;
		[DefaultValue(false)]
		public bool promotion = false;
		[DefaultValue(null)]
		public UserProfileTO userProfile = null;
		
		public UpdateLeagueRoomReq() {
		}
		
		public UpdateLeagueRoomReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					leagueRoomId = _input.ReadString();
					break;
				case 2:
					promotion = _input.ReadBool();
					break;
				case 3:
					userProfile = (UserProfileTO)_input.ReadObject(typeof(UserProfileTO));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// IsNullOrEmpty drops both a null and an empty id, so either one reads back as the
			// empty-string default.
			if(!string.IsNullOrEmpty(leagueRoomId)) _output.Write(1, leagueRoomId);
			if(promotion) _output.Write(2, promotion);
			// A null profile is left out and stays null on reading.
			if(userProfile != null) _output.Write(3, userProfile, encodeType:true);
		}
	}
}
