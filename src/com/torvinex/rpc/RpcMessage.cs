using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc {
	/// <summary>
	/// One message on the wire, either way: the id the reply repeats, the service it is for, the
	/// gateway header (ClientServerMessageHeader out, ServerClientMessageHeader back), the batch
	/// header and the calls. Headers and bodies are the raksha bytes of the service's own types.
	/// </summary>
	public partial class RpcMessage : ProtoItem {
		[DefaultValue(0)]
		public int id = 0;
		[DefaultValue("")]
		public string service = string.Empty;
		[DefaultValue(null)]
		public byte[] header = null;
		[DefaultValue(null)]
		public byte[] batchHeader = null;
		[DefaultValue(null)]
		public RpcCall[] calls = new RpcCall[0];

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadInt();
					break;
				case 2:
					service = _input.ReadString();
					break;
				case 3:
					header = _input.ReadBytes();
					break;
				case 4:
					batchHeader = _input.ReadBytes();
					break;
				case 5:
					calls = (RpcCall[])_input.ReadObjects(typeof(RpcCall));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(id != 0) _output.Write(1, id);
			if(!string.IsNullOrEmpty(service)) _output.Write(2, service);
			if(header != null) _output.Write(3, header);
			if(batchHeader != null) _output.Write(4, batchHeader);
			if(calls != null) _output.Write(5, calls);
		}
	}

	/// <summary>
	/// One call of a message: its rpc code, its header and body, and in a reply the error code the
	/// server gave it (0 = none).
	/// </summary>
	public partial class RpcCall : ProtoItem {
		[DefaultValue(0)]
		public int code = 0;
		[DefaultValue(null)]
		public byte[] header = null;
		[DefaultValue(null)]
		public byte[] body = null;
		[DefaultValue(0)]
		public int error = 0;

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					code = _input.ReadInt();
					break;
				case 2:
					header = _input.ReadBytes();
					break;
				case 3:
					body = _input.ReadBytes();
					break;
				case 4:
					error = _input.ReadInt();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(code != 0) _output.Write(1, code);
			if(header != null) _output.Write(2, header);
			if(body != null) _output.Write(3, body);
			if(error != 0) _output.Write(4, error);
		}
	}
}
