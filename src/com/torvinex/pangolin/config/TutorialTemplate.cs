/*
 * A tutorial's stat test (which stat, how to compare it and against what amount) plus a once-only
 * flag, stored as keys 1 to 5.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class TutorialTemplate : RakshaItem {
		public string id = string.Empty;
		[DefaultValue(StatType.None)]
		public StatType Stat = StatType.None;
		[DefaultValue(EqualityType.EqualTo)]
		public EqualityType Test = EqualityType.EqualTo;
		[DefaultValue(0L)]
		public long Amount = 0L;
		[DefaultValue(false)]
		public bool OnceOnly = false;
		
		public TutorialTemplate() {
		}
		
		public TutorialTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					// Enums are stored as uint, so the member order of StatType and EqualityType
					// fixes the stored numbers.
					Stat = (StatType)_input.ReadUint();
					break;
				case 3:
					Test = (EqualityType)_input.ReadUint();
					break;
				case 4:
					Amount = _input.ReadLong();
					break;
				case 5:
					OnceOnly = _input.ReadBool();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			if(Stat != StatType.None) _output.Write(2, (uint)Stat);
			// EqualTo is the default comparison and is not written, so an absent key 3 reads back
			// as EqualTo.
			if(Test != EqualityType.EqualTo) _output.Write(3, (uint)Test);
			if(Amount != 0L) _output.Write(4, Amount);
			if(OnceOnly != false) _output.Write(5, OnceOnly);
		}
	}
}
