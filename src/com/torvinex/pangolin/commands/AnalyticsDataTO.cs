/*
 * Carries three optional analytics parts (app, session and client) as keys 1 to 3 of one
 * serialized item. Write emits only the parts that are set, and ReadKey fills only the parts whose
 * keys arrive, so a missing part stays null.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.rpc.eventData;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Analytics data sent in each game service request header.
	/// </summary>
	public partial class AnalyticsDataTO : RakshaItem {
		[DefaultValue(null)]
		public AnalyticsAppDataTO app = null;
		[DefaultValue(null)]
		public AnalyticsSessionDataTO session = null;
		[DefaultValue(null)]
		public AnalyticsClientDataTO client = null;
		
		public AnalyticsDataTO() {
		}
		
		public AnalyticsDataTO(RakshaRoot root) : base(root) {
		}

		/// <summary>
		/// Unknown keys are skipped rather than failing, so data with keys beyond 3 still reads
		/// into this type.
		/// </summary>
		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					app = (AnalyticsAppDataTO)_input.ReadObject(typeof(AnalyticsAppDataTO));
					break;
				case 2:
					session = (AnalyticsSessionDataTO)_input.ReadObject(typeof(AnalyticsSessionDataTO));
					break;
				case 3:
					client = (AnalyticsClientDataTO)_input.ReadObject(typeof(AnalyticsClientDataTO));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(app != null) _output.Write(1, app, encodeType:true);
			if(session != null) _output.Write(2, session, encodeType:true);
			if(client != null) _output.Write(3, client, encodeType:true);
		}
	}
}
