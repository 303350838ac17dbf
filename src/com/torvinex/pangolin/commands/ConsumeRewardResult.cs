/*
 * Serializes one reward id under key 1 and its status under key 2. Write leaves out an empty id
 * and a Success status, and ReadKey skips unknown keys.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// The server's verdict on one reward.
	/// </summary>
	public partial class ConsumeRewardResult : RakshaItem {
		[DefaultValue("")]
		public string rewardId = string.Empty;
		[DefaultValue(ConsumeRewardResultStatus.Success)]
		public ConsumeRewardResultStatus result = ConsumeRewardResultStatus.Success;
		
		public ConsumeRewardResult() {
		}
		
		public ConsumeRewardResult(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					rewardId = _input.ReadString();
					break;
				case 2:
					result = (ConsumeRewardResultStatus)_input.ReadInt();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(rewardId)) _output.Write(1, rewardId);
			// Success is the default and is not written, so a reply with no key 2 reads back as
			// Success.
			if(result != ConsumeRewardResultStatus.Success) _output.Write(2, (int)result);
		}
	}
}
