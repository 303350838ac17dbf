using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Asks for the account's stored profile and league room after login.
	/// </summary>
	public partial class SyncReq : RakshaItem {
		
		public SyncReq() {
		}
		
		public SyncReq(RakshaRoot root) : base(root) {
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
