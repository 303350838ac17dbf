/*
 * Holds the login sync reply: an optional profile, a flag telling the client to apply it, three
 * more account flags and an optional league room, under keys 1 to 6. Fields start at null or
 * false, and Write skips exactly those values, so a reader that finds a key absent keeps the same
 * default the writer left out.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// The stored profile (null for a new account), whether to apply it, the account flags and the
	/// league room.
	/// </summary>
	public partial class SyncResp : RakshaItem {
		[DefaultValue(null)]
		public UserProfileTO userProfile = null;
		[DefaultValue(false)]
		public bool applyProfile = false;
		[DefaultValue(false)]
		public bool isDebug = false;
		[DefaultValue(false)]
		public bool isHacker = false;
		[DefaultValue(false)]
		public bool hasIAPBlocked = false;
		[DefaultValue(null)]
		public LeagueRoomTO leagueRoom = null;
		
		public SyncResp() {
		}
		
		public SyncResp(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					userProfile = (UserProfileTO)_input.ReadObject(typeof(UserProfileTO));
					break;
				case 2:
					applyProfile = _input.ReadBool();
					break;
				case 3:
					isDebug = _input.ReadBool();
					break;
				case 4:
					isHacker = _input.ReadBool();
					break;
				case 5:
					hasIAPBlocked = _input.ReadBool();
					break;
				case 6:
					leagueRoom = (LeagueRoomTO)_input.ReadObject(typeof(LeagueRoomTO));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// The nested objects are written with their type encoded, and ReadKey casts them back
			// to UserProfileTO and LeagueRoomTO.
			if(userProfile != null) _output.Write(1, userProfile, encodeType:true);
			if(applyProfile) _output.Write(2, applyProfile);
			if(isDebug) _output.Write(3, isDebug);
			if(isHacker) _output.Write(4, isHacker);
			if(hasIAPBlocked) _output.Write(5, hasIAPBlocked);
			if(leagueRoom != null) _output.Write(6, leagueRoom, encodeType:true);
		}
	}
}
