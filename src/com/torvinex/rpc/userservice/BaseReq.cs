/*
 * Holds the login and recovery request parts as keys 1 and 2. A command's PopulateRequest sets its
 * part during UserService.Flush, and Write emits only the parts that are not null, so an unset
 * part adds nothing to the bytes sent.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.rpc.userservice {
	/// <summary>
	/// A user service request: the part of the command being sent is set, the rest stay null.
	/// </summary>
	public partial class BaseReq : RakshaItem {
		[DefaultValue(null)]
		public ReqAllInOneLogin reqAllInOneLogin = null;
		[DefaultValue(null)]
		public ReqRecoverLogin reqRecoverLogin = null;
		
		public BaseReq() {
		}
		
		public BaseReq(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// The cast relies on ReadObject building an object of the type passed to it.
					reqAllInOneLogin = (ReqAllInOneLogin)_input.ReadObject(typeof(ReqAllInOneLogin));
					break;
				case 2:
					reqRecoverLogin = (ReqRecoverLogin)_input.ReadObject(typeof(ReqRecoverLogin));
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(reqAllInOneLogin != null) _output.Write(1, reqAllInOneLogin, encodeType:true);
			if(reqRecoverLogin != null) _output.Write(2, reqRecoverLogin, encodeType:true);
		}
	}
}
