/*
 * Carries a session id and start time as raksha keys 1 and 2, omitting defaults on write and
 * skipping unknown keys on read.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc.eventData {
	/// <summary>
	/// The session part of the analytics data: session id and start (Unix ms).
	/// </summary>
	public partial class AnalyticsSessionDataTO : RakshaItem {
		[DefaultValue("")]
		public string id = string.Empty;
		[DefaultValue(0L)]
		public long startTime = 0L;
		
		public AnalyticsSessionDataTO() {
		}
		
		public AnalyticsSessionDataTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					startTime = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(id)) _output.Write(1, id);
			// A start time of 0 is not written, so 0 is what a reader sees for an unset start.
			if(startTime != 0L) _output.Write(2, startTime);
		}
	}
}
