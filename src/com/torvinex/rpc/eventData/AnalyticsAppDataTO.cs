/*
 * Carries an app id, version and platform as raksha keys 1 to 3. Write leaves out every field
 * still at its default, and ReadKey keeps the initializer for any absent key, so defaults survive
 * a round trip.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.rpc.config;

namespace com.torvinex.rpc.eventData {
	/// <summary>
	/// The app part of the analytics data sent with each request.
	/// </summary>
	public partial class AnalyticsAppDataTO : RakshaItem {
		[DefaultValue("")]
		public string id = string.Empty;
		[DefaultValue("")]
		public string version = string.Empty;
		[DefaultValue(Platform.NA)]
		public Platform platform = Platform.NA;
		
		public AnalyticsAppDataTO() {
		}
		
		public AnalyticsAppDataTO(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					version = _input.ReadString();
					break;
				case 3:
					platform = (Platform)_input.ReadInt();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(id)) _output.Write(1, id);
			if(!string.IsNullOrEmpty(version)) _output.Write(2, version);
			// NA is not written, so a reader finds no key 3 and keeps NA from the initializer.
			if(platform != Platform.NA) _output.Write(3, (int)platform);
		}
	}
}
