/*
 * One stat and its amount. The StatType arrives as an unsigned number and is cast; Write leaves
 * out None and a zero amount, so a fresh instance reads those back as its defaults.
 */
using System.ComponentModel;
using com.torvinex.pangolin.config;
using raksha;

namespace com.torvinex.pangolin.model {
	public partial class StatEntryTO : RakshaItem {
		[DefaultValue(StatType.None)]
		public StatType Stat = StatType.None;
		[DefaultValue(0L)]
		public long Amount = 0L;
		
		public StatEntryTO() {
		}
		
		public StatEntryTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					Stat = (StatType)_input.ReadUint();
					break;
				case 2:
					Amount = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(Stat != StatType.None) _output.Write(1, (uint)Stat);
			if(Amount != 0L) _output.Write(2, Amount);
		}
	}
}
