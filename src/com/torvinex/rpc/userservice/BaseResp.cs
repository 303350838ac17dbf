/*
 * Decodes a user service reply, which UserService.Received hands to the command: key 1 is the
 * status, and keys 2 and 3 are the login and recovery answers.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc.userservice {
	/// <summary>
	/// A user service reply: its status and the part answering the request.
	/// </summary>
	public partial class BaseResp : RakshaItem {
		[DefaultValue(ReqRepStatus.OK)]
		public ReqRepStatus status = ReqRepStatus.OK;
		[DefaultValue(null)]
		public RespAllInOneLogin respAllInOneLogin = null;
		[DefaultValue(null)]
		public RespRecoverLogin respRecoverLogin = null;
		
		public BaseResp() {
		}
		
		public BaseResp(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// A reply with no key 1 keeps OK from the initializer. An empty body, which
					// UserService passes in place of a missing one, reads as OK with both parts
					// null.
					status = (ReqRepStatus)_input.ReadInt();
					break;
				case 2:
					respAllInOneLogin = (RespAllInOneLogin)_input.ReadObject(typeof(RespAllInOneLogin));
					break;
				case 3:
					respRecoverLogin = (RespRecoverLogin)_input.ReadObject(typeof(RespRecoverLogin));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(status != ReqRepStatus.OK) _output.Write(1, (int)status);
			if(respAllInOneLogin != null) _output.Write(2, respAllInOneLogin, encodeType:true);
			if(respRecoverLogin != null) _output.Write(3, respRecoverLogin, encodeType:true);
		}
	}
}
