/*
 * Carries a login reply's three strings and converts them to and from the tagged binary format
 * under keys 1, 2 and 3. Write sends only non-empty strings, and ReadKey leaves an absent key's
 * field at its string.Empty initializer, so an empty value and a missing one read back the same.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc.userservice {
	/// <summary>
	/// The account the login resolved to and its session ticket.
	/// </summary>
	public partial class RespAllInOneLogin : RakshaItem {
		[DefaultValue("")]
		public string clide = string.Empty;
		[DefaultValue("")]
		public string cinta = string.Empty;
		[DefaultValue("")]
		public string authenticationTicket = string.Empty;
		
		public RespAllInOneLogin() {
		}
		
		public RespAllInOneLogin(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					clide = _input.ReadString();
					break;
				case 2:
					cinta = _input.ReadString();
					break;
				case 3:
					authenticationTicket = _input.ReadString();
					break;
				// Unknown keys are passed over, so a reply with extra fields still reads.
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// A null or empty value writes no bytes at all, not even a header.
			if(!string.IsNullOrEmpty(clide)) _output.Write(1, clide);
			if(!string.IsNullOrEmpty(cinta)) _output.Write(2, cinta);
			if(!string.IsNullOrEmpty(authenticationTicket)) _output.Write(3, authenticationTicket);
		}
	}
}
