/*
 * Carries no data: every incoming key is skipped and Write emits nothing, so reading then writing
 * one yields an empty message.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class AllianceRecommendationsConfig : RakshaItem {
		
		public AllianceRecommendationsConfig() {
		}
		
		public AllianceRecommendationsConfig(RakshaRoot root) : base(root) {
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
