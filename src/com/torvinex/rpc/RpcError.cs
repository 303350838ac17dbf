namespace com.torvinex.rpc
{
	/// <summary>
	/// An error the server returned for a command.
	/// </summary>
	public class RpcError
	{
		public int code;
	}
}
