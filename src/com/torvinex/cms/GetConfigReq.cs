using System.ComponentModel;
using raksha;

namespace com.torvinex.cms {
	/// <summary>
	/// Asks for the newest version of one config: its type (the handle's name), the version the
	/// client has, the variant it prefers, the player's registration time (Unix ms) and whether to
	/// send the config even when the version is current.
	/// </summary>
	public partial class GetConfigReq : RakshaItem {
		[DefaultValue("")]
		public string type = string.Empty;
		[DefaultValue("")]
		public string version = string.Empty;
		[DefaultValue("")]
		public string variant = string.Empty;
		[DefaultValue(0L)]
		public long registrationDate = 0L;
		[DefaultValue(false)]
		public bool forceDownload = false;

		public GetConfigReq() {
		}

		public GetConfigReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					type = _input.ReadString();
					break;
				case 2:
					version = _input.ReadString();
					break;
				case 3:
					variant = _input.ReadString();
					break;
				case 4:
					registrationDate = _input.ReadLong();
					break;
				case 5:
					forceDownload = _input.ReadBool();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(type)) _output.Write(1, type);
			if(!string.IsNullOrEmpty(version)) _output.Write(2, version);
			if(!string.IsNullOrEmpty(variant)) _output.Write(3, variant);
			if(registrationDate != 0L) _output.Write(4, registrationDate);
			if(forceDownload) _output.Write(5, forceDownload);
		}
	}
}
