/*
 * Wraps one league room under key 1; a null room writes nothing, a message without key 1 reads
 * back as null, and any other key is skipped.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// The league room the player is now in.
	/// </summary>
	public partial class UpdateLeagueRoomResp : RakshaItem {
		[DefaultValue(null)]
		public LeagueRoomTO leagueRoom = null;
		
		public UpdateLeagueRoomResp() {
		}
		
		public UpdateLeagueRoomResp(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// The nested object is cast to LeagueRoomTO, matching the type-encoded write
					// below.
					leagueRoom = (LeagueRoomTO)_input.ReadObject(typeof(LeagueRoomTO));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(leagueRoom != null) _output.Write(1, leagueRoom, encodeType:true);
		}
	}
}
