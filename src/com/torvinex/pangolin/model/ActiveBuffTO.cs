/*
 * Holds one active buff as a keyed record. ReadKey sets one field for each key from 1 to 4 as the
 * reader meets it. Write emits only the fields that differ from their defaults, so a zero or empty
 * value is not written and a fresh instance reads it back as its initializer value.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class ActiveBuffTO : RakshaItem {
		[DefaultValue("")]
		public string PlayerBuffId = string.Empty;
		[DefaultValue(0L)]
		public long StartTsMs = 0L;
		[DefaultValue(0L)]
		public long DurationTicks = 0L;
		[DefaultValue(0L)]
		public long RemainingRacesCount = 0L;
		
		public ActiveBuffTO() {
		}
		
		public ActiveBuffTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					PlayerBuffId = _input.ReadString();
					break;
				case 2:
					StartTsMs = _input.ReadLong();
					break;
				case 3:
					DurationTicks = _input.ReadLong();
					break;
				case 4:
					RemainingRacesCount = _input.ReadLong();
					break;
				// Keys with no case here go to Skip, so an unknown key does not stop the read.
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(PlayerBuffId)) _output.Write(1, PlayerBuffId);
			if(StartTsMs != 0L) _output.Write(2, StartTsMs);
			if(DurationTicks != 0L) _output.Write(3, DurationTicks);
			if(RemainingRacesCount != 0L) _output.Write(4, RemainingRacesCount);
		}
	}
}
