/*
 * Serializes the leaderboard type, the page offset and count, and whether to include the caller's
 * position, as keys 1 to 4. The defaults (Global, zero and false) are left out on write and
 * restored on read.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Asks for a page of a leaderboard and, optionally, the caller's position.
	/// </summary>
	public partial class GetLeaderboardReq : RakshaItem {
		[DefaultValue(LeaderboardType.Global)]
		public LeaderboardType leaderboardType = LeaderboardType.Global;
		[DefaultValue(0)]
		public int offset = 0;
		[DefaultValue(0)]
		public int count = 0;
		[DefaultValue(false)]
		public bool includeMyPosition = false;
		
		public GetLeaderboardReq() {
		}
		
		public GetLeaderboardReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					leaderboardType = (LeaderboardType)_input.ReadInt();
					break;
				case 2:
					offset = _input.ReadInt();
					break;
				case 3:
					count = _input.ReadInt();
					break;
				case 4:
					includeMyPosition = _input.ReadBool();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// A Global request carries no key 1. Offset 0 with count 20 and no position sends key
			// 3 alone.
			if(leaderboardType != LeaderboardType.Global) _output.Write(1, (int)leaderboardType);
			if(offset != 0) _output.Write(2, offset);
			if(count != 0) _output.Write(3, count);
			if(includeMyPosition) _output.Write(4, includeMyPosition);
		}
	}
}
