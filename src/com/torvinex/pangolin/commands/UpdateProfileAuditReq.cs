/*
 * Wraps a single profile under key 1: Write omits it when null, ReadKey casts the nested object
 * back to UserProfileTO, and any other key is skipped.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// Sends the player's profile.
	/// </summary>
	public partial class UpdateProfileAuditReq : RakshaItem {
		[DefaultValue(null)]
		public UserProfileTO userProfile = null;
		
		public UpdateProfileAuditReq() {
		}
		
		public UpdateProfileAuditReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					userProfile = (UserProfileTO)_input.ReadObject(typeof(UserProfileTO));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(userProfile != null) _output.Write(1, userProfile, encodeType:true);
		}
	}
}
