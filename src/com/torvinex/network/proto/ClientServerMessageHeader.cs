using System.ComponentModel;
using raksha;

namespace com.torvinex.network.proto {
	/// <summary>
	/// The gateway header of every message the client sends.
	/// </summary>
	public partial class ClientServerMessageHeader : RakshaItem {
		
		public ClientServerMessageHeader() {
		}
		
		public ClientServerMessageHeader(RakshaRoot root) : base(root) {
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
