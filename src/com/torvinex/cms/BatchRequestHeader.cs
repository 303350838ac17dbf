using System.ComponentModel;
using raksha;

namespace com.torvinex.cms {
	/// <summary>
	/// Header of a batch of content service requests.
	/// </summary>
	public partial class BatchRequestHeader : RakshaItem {
		
		public BatchRequestHeader() {
		}
		
		public BatchRequestHeader(RakshaRoot root) : base(root) {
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
