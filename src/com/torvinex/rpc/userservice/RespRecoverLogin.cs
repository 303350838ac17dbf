using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc.userservice {
	/// <summary>
	/// The install id (cinta) of the account that owns the recovery code.
	/// </summary>
	public partial class RespRecoverLogin : RakshaItem {
		[DefaultValue("")]
		public string cinta = string.Empty;
		
		public RespRecoverLogin() {
		}
		
		public RespRecoverLogin(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					cinta = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(cinta)) _output.Write(1, cinta);
		}
	}
}
