using System.ComponentModel;
using raksha;

namespace com.torvinex.network.proto {
	/// <summary>
	/// The newest client build, announced in the gateway header.
	/// </summary>
	public partial class VersionInfoTO : RakshaItem {
		
		public VersionInfoTO() {
		}
		
		public VersionInfoTO(RakshaRoot root) : base(root) {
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
