/*
 * Encodes a recovery login as keys 1 and 2. Write omits an empty code and a false flag, and
 * ReadKey skips unknown keys.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc.userservice {
	/// <summary>
	/// A recovery code (upper case) and whether to detach the account's other installs.
	/// </summary>
	public partial class ReqRecoverLogin : RakshaItem {
		[DefaultValue("")]
		public string recoveryCode = string.Empty;
		[DefaultValue(false)]
		public bool detachOldCintas = false;
		
		public ReqRecoverLogin() {
		}
		
		public ReqRecoverLogin(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					recoveryCode = _input.ReadString();
					break;
				case 2:
					detachOldCintas = _input.ReadBool();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(recoveryCode)) _output.Write(1, recoveryCode);
			// Only true is written, so an absent key 2 reads back as false from the initializer.
			if(detachOldCintas) _output.Write(2, detachOldCintas);
		}
	}
}
