/*
 * Groups destruction levels under an id; the whole array is read at once under key 2 and replaces
 * the initial empty array.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class DestructionTemplate : RakshaItem {
		public string id = string.Empty;
		public DestructionLevelItem[] destructionLevels = new DestructionLevelItem[] {};
		
		public DestructionTemplate() {
		}
		
		public DestructionTemplate(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					destructionLevels = (DestructionLevelItem[])_input.ReadObjects(typeof(DestructionLevelItem));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			// An empty array is still written; only null is skipped, and null then reads back as
			// the empty initializer.
			if(destructionLevels != null) _output.Write(2, destructionLevels);
		}
	}
}
