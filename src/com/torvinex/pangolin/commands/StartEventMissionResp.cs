/*
 * Carries nothing: every incoming key is skipped and Write emits no keys, so a read yields an
 * object with no state.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Reply to StartEventMissionReq.
	/// </summary>
	public partial class StartEventMissionResp : RakshaItem {
		
		public StartEventMissionResp() {
		}
		
		public StartEventMissionResp(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
		}
	}
}
