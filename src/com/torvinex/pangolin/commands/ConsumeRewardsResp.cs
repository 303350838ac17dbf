/*
 * Holds the per-reward results under key 1, starting as an empty array. Reading replaces it with
 * the array that arrives, writing skips it only when it is null, and any other key is skipped.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// One result per reward the server judged.
	/// </summary>
	public partial class ConsumeRewardsResp : RakshaItem {
		public ConsumeRewardResult[] results = new ConsumeRewardResult[] {};
		
		public ConsumeRewardsResp() {
		}
		
		public ConsumeRewardsResp(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					results = (ConsumeRewardResult[])_input.ReadObjects(typeof(ConsumeRewardResult));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(results != null) _output.Write(1, results);
		}
	}
}
