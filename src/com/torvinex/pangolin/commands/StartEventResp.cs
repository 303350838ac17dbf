/*
 * Carries the reply to a start-event request as a single enum field under key 1, which Write sends
 * only when it differs from Ok.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Whether the event may start.
	/// </summary>
	public partial class StartEventResp : RakshaItem {
		[DefaultValue(StartEventResult.Ok)]
		public StartEventResult result = StartEventResult.Ok;
		
		public StartEventResp() {
		}
		
		public StartEventResp(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// Any int is cast here, even one that names no enum member.
					result = (StartEventResult)_input.ReadInt();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(result != StartEventResult.Ok) _output.Write(1, (int)result);
		}
	}
}
