using System.ComponentModel;
using raksha;

namespace com.torvinex.cms {
	/// <summary>
	/// The server's version of the config and, when the client's is not current, its raksha bytes;
	/// no bytes means no change.
	/// </summary>
	public partial class GetConfigResp : RakshaItem {
		[DefaultValue("")]
		public string type = string.Empty;
		[DefaultValue("")]
		public string version = string.Empty;
		[DefaultValue(null)]
		public byte[] config = null;

		public GetConfigResp() {
		}

		public GetConfigResp(RakshaRoot root) : base(root) {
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
					config = _input.ReadBytes();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(type)) _output.Write(1, type);
			if(!string.IsNullOrEmpty(version)) _output.Write(2, version);
			if(config != null) _output.Write(3, config);
		}
	}
}
