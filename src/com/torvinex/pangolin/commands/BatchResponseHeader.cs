using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Header of a batch of game service replies.
	/// </summary>
	public partial class BatchResponseHeader : RakshaItem {
		
		public BatchResponseHeader() {
		}
		
		public BatchResponseHeader(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
		}
	}
}
