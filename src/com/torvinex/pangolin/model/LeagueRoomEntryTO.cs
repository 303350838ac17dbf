/*
 * One player's row in a league room: the Clide string, the player's info and a score. ReadKey
 * reads them by key, and Write writes each one when it is not the default.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class LeagueRoomEntryTO : RakshaItem {
		[DefaultValue("")]
		public string Clide = string.Empty;
		[DefaultValue(null)]
		public PlayerInfoTO PlayerInfo = null;
		[DefaultValue(0L)]
		public long Score = 0L;
		
		public LeagueRoomEntryTO() {
		}
		
		public LeagueRoomEntryTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Clide = _input.ReadString();
					break;
				case 2:
					// PlayerInfo stays null unless key 2 is read; LeaderboardUtil.GetName reads
					// its SanitisedName and Name.
					PlayerInfo = (PlayerInfoTO)_input.ReadObject(typeof(PlayerInfoTO));
					break;
				case 3:
					Score = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(Clide)) _output.Write(1, Clide);
			if(PlayerInfo != null) _output.Write(2, PlayerInfo, encodeType:true);
			// A score of 0 is not written.
			if(Score != 0L) _output.Write(3, Score);
		}
	}
}
