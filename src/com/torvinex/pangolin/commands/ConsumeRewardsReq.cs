/*
 * Serializes an optional profile under key 1 and the applied reward ids under key 2. A null
 * profile is left out, and an id array that is read replaces the empty default.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Rewards the client applied, by id, with the profile after them.
	/// </summary>
	public partial class ConsumeRewardsReq : RakshaItem {
		[DefaultValue(null)]
		public UserProfileTO userProfile = null;
		public string[] rewardIds = new string[] {};
		
		public ConsumeRewardsReq() {
		}
		
		public ConsumeRewardsReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					userProfile = (UserProfileTO)_input.ReadObject(typeof(UserProfileTO));
					break;
				case 2:
					rewardIds = _input.ReadStrings();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(userProfile != null) _output.Write(1, userProfile, encodeType:true);
			// A null id array is skipped, but an empty one is still written.
			if(rewardIds != null) _output.Write(2, rewardIds);
		}
	}
}
