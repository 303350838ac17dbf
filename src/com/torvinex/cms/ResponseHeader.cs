/*
 * Holds no fields: reading skips every key, and Write adds nothing.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.cms {
	/// <summary>
	/// Header of one content service reply.
	/// </summary>
	public partial class ResponseHeader : RakshaItem {
		
		public ResponseHeader() {
		}
		
		public ResponseHeader(RakshaRoot root) : base(root) {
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
