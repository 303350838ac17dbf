/*
 * Reads a page of entries under key 1 and a position, as a long, under key 2. Players starts empty
 * and is replaced by the array that is read.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// A page of leaderboard entries and the caller's position (-1 when none).
	/// </summary>
	public partial class GetLeaderboardResp : RakshaItem {
		public LeagueRoomEntryTO[] Players = new LeagueRoomEntryTO[] {};
		[DefaultValue(0L)]
		public long MyPosition = 0L;
		
		public GetLeaderboardResp() {
		}
		
		public GetLeaderboardResp(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Players = (LeagueRoomEntryTO[])_input.ReadObjects(typeof(LeagueRoomEntryTO));
					break;
				case 2:
					MyPosition = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(Players != null) _output.Write(1, Players);
			// A position of 0 is not written, and an absent key reads as 0, so 0 and missing
			// cannot be told apart here.
			if(MyPosition != 0L) _output.Write(2, MyPosition);
		}
	}
}
