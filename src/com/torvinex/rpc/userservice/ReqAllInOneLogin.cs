/*
 * Encodes a login request: loginBy picks the credential, username and cinta go as keys 2 and 3,
 * and a migration mode as key 4. Write leaves out defaults, so a cinta login with an empty
 * username sends only key 3.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc.userservice {
	/// <summary>
	/// Logs in by username or by install id (cinta).
	/// </summary>
	public partial class ReqAllInOneLogin : RakshaItem {
		/// <summary>
		/// None, value 0, is the only named mode and the one Write omits.
		/// </summary>
		public enum MigrationType {
			None,
		}

		[DefaultValue(LoginBy.CINTA)]
		public LoginBy loginBy = LoginBy.CINTA;
		[DefaultValue("")]
		public string username = string.Empty;
		[DefaultValue("")]
		public string cinta = string.Empty;
		[DefaultValue(MigrationType.None)]
		public MigrationType migrateLogins = MigrationType.None;
		
		public ReqAllInOneLogin() {
		}
		
		public ReqAllInOneLogin(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					loginBy = (LoginBy)_input.ReadInt();
					break;
				case 2:
					username = _input.ReadString();
					break;
				case 3:
					cinta = _input.ReadString();
					break;
				case 4:
					// A number read here is cast as it stands and, if it is not 0, written back by
					// Write.
					migrateLogins = (MigrationType)_input.ReadInt();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(loginBy != LoginBy.CINTA) _output.Write(1, (int)loginBy);
			if(!string.IsNullOrEmpty(username)) _output.Write(2, username);
			if(!string.IsNullOrEmpty(cinta)) _output.Write(3, cinta);
			if(migrateLogins != MigrationType.None) _output.Write(4, (int)migrateLogins);
		}
	}
}
