/*
 * A league room held as the array of its entries under key 1. Write sends the array whenever it is
 * not null, empty included, and ReadKey replaces it whole.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class LeagueRoomTO : RakshaItem {
		public LeagueRoomEntryTO[] Entries = new LeagueRoomEntryTO[] {};
		
		public LeagueRoomTO() {
		}
		
		public LeagueRoomTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Entries = (LeagueRoomEntryTO[])_input.ReadObjects(typeof(LeagueRoomEntryTO));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(Entries != null) _output.Write(1, Entries);
		}
	}
}
