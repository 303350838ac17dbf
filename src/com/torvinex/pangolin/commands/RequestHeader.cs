/*
 * Serializes the game and language config versions, optional analytics data and a client time as
 * keys 1 to 4. These are the same four values BaseCommsPersistence keeps under keys 2 to 5, with
 * numbers shifted by one.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Header of one game service request: the config versions the client runs, its analytics data
	/// and the time the request was made (Unix ms, UTC).
	/// </summary>
	public partial class RequestHeader : RakshaItem {
		[DefaultValue("")]
		public string gameConfigVersion = string.Empty;
		[DefaultValue("")]
		public string langConfigVersion = string.Empty;
		[DefaultValue(null)]
		public AnalyticsDataTO analyticsData = null;
		[DefaultValue(0L)]
		public long clientUtcTimeMs = 0L;
		
		public RequestHeader() {
		}
		
		public RequestHeader(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					gameConfigVersion = _input.ReadString();
					break;
				case 2:
					langConfigVersion = _input.ReadString();
					break;
				case 3:
					analyticsData = (AnalyticsDataTO)_input.ReadObject(typeof(AnalyticsDataTO));
					break;
				case 4:
					clientUtcTimeMs = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Empty versions, null analytics and a zero time are left out, and a reader gets them back
		/// as empty, null and 0. A time of 0 therefore cannot be told apart from no time.
		/// </summary>
		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(gameConfigVersion)) _output.Write(1, gameConfigVersion);
			if(!string.IsNullOrEmpty(langConfigVersion)) _output.Write(2, langConfigVersion);
			if(analyticsData != null) _output.Write(3, analyticsData, encodeType:true);
			if(clientUtcTimeMs != 0L) _output.Write(4, clientUtcTimeMs);
		}
	}
}
