using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Tells the server that a profile received from it has been loaded.
	/// </summary>
	public partial class CompleteRestoreAudit : RakshaItem {
		
		public CompleteRestoreAudit() {
		}
		
		public CompleteRestoreAudit(RakshaRoot root) : base(root) {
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
