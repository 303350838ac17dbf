/*
 * Has no fields: ReadKey skips every key and Write emits nothing, so any stored data for it is
 * dropped on a round trip.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class AllianceConfig : RakshaItem {
		
		public AllianceConfig() {
		}
		
		public AllianceConfig(RakshaRoot root) : base(root) {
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
