using System.ComponentModel;
using raksha;

namespace com.torvinex.network.proto {
	/// <summary>
	/// The gateway header of every reply: the server time (Unix ms), the gateway status and, when
	/// a newer build exists, its version info.
	/// </summary>
	public partial class ServerClientMessageHeader : RakshaItem {
		[DefaultValue(0L)]
		public long timestamp = 0L;
		[DefaultValue(GatewayStatus.OK)]
		public GatewayStatus status = GatewayStatus.OK;
		[DefaultValue(null)]
		public VersionInfoTO newversion = null;
		
		public ServerClientMessageHeader() {
		}
		
		public ServerClientMessageHeader(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					timestamp = _input.ReadLong();
					break;
				case 2:
					status = (GatewayStatus)_input.ReadInt();
					break;
				case 3:
					newversion = (VersionInfoTO)_input.ReadObject(typeof(VersionInfoTO));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(timestamp != 0L) _output.Write(1, timestamp);
			if(status != GatewayStatus.OK) _output.Write(2, (int)status);
			if(newversion != null) _output.Write(3, newversion, encodeType:true);
		}
	}
}
