using System.Collections;

namespace com.torvinex.rpc
{
	/// <summary>
	/// The login service: sends one user command at a time and waits for its answer.
	/// </summary>
	public class UserService : RpcService
	{
		public override string ServiceName
		{
			get
			{
				return "userservice";
			}
		}

		/// <summary>
		/// Sends the command and ends once its call is finished. Needs the transport.
		/// </summary>
		public IEnumerator ExecuteCoroutine(AbstractUserServiceCommand cmd)
		{
			throw new System.NotImplementedException();
		}
	}
}
