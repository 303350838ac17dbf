using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Header of a batch of game service requests: the client send time (Unix ms, UTC).
	/// </summary>
	public partial class BatchRequestHeader : RakshaItem {
		[DefaultValue(0L)]
		public long clientUtcTimeMs = 0L;
		
		public BatchRequestHeader() {
		}
		
		public BatchRequestHeader(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					clientUtcTimeMs = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(clientUtcTimeMs != 0L) _output.Write(1, clientUtcTimeMs);
		}
	}
}
