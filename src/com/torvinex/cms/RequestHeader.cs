/*
 * Carries the client's version string as field 1 of a raksha message. A null or empty string is
 * not written, so a reader gets the default empty string back.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.cms {
	/// <summary>
	/// Header of one content service request.
	/// </summary>
	public partial class RequestHeader : RakshaItem {
		[DefaultValue("")]
		public string clientVersion = string.Empty;
		
		public RequestHeader() {
		}
		
		public RequestHeader(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					clientVersion = _input.ReadString();
					break;
				default:
					// Keys other than 1 are skipped, not stored.
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(clientVersion)) _output.Write(1, clientVersion);
		}
	}
}
