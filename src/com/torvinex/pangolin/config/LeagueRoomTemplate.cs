/*
 * A league room entry: an id, an integer Tier, an array of LeagueRoomEntryTemplate, a GangIcon
 * name and Resource rewards. Nested arrays are read with ReadObjects and written whole under keys
 * 3 and 5.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class LeagueRoomTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(0)]
		public int Tier = 0;
		public LeagueRoomEntryTemplate[] Entries = new LeagueRoomEntryTemplate[] {};
		[DefaultValue("")]
		public string GangIcon = string.Empty;
		public Resource[] Rewards = new Resource[] {};
		
		public LeagueRoomTemplate() {
		}
		
		public LeagueRoomTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					Tier = _input.ReadInt();
					break;
				case 3:
					// ReadObjects returns a general array. The cast works only if its element type
					// is LeagueRoomEntryTemplate, so the typeof argument must match the cast.
					Entries = (LeagueRoomEntryTemplate[])_input.ReadObjects(typeof(LeagueRoomEntryTemplate));
					break;
				case 4:
					GangIcon = _input.ReadString();
					break;
				case 5:
					Rewards = (Resource[])_input.ReadObjects(typeof(Resource));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(Tier != 0) _output.Write(2, Tier);
			// Entries starts as an empty array, so key 3 is written unless Entries is set to null.
			if(Entries != null) _output.Write(3, Entries);
			if(!string.IsNullOrEmpty(GangIcon)) _output.Write(4, GangIcon);
			if(Rewards != null) _output.Write(5, Rewards);
		}
	}
}
