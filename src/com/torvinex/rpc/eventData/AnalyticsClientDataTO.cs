/*
 * Carries one string, playerLocalId, as raksha key 1; unknown keys are skipped on read.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc.eventData {
	/// <summary>
	/// The client part of the analytics data: the player's local id.
	/// </summary>
	public partial class AnalyticsClientDataTO : RakshaItem {
		[DefaultValue("")]
		public string playerLocalId = string.Empty;
		
		public AnalyticsClientDataTO() {
		}
		
		public AnalyticsClientDataTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					playerLocalId = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// An empty id is left out, so reading it back leaves the field at string.Empty rather
			// than null.
			if(!string.IsNullOrEmpty(playerLocalId)) _output.Write(1, playerLocalId);
		}
	}
}
