namespace com.torvinex.rpc
{
	/// <summary>
	/// A service registered with RpcServices, which becomes its Parent.
	/// </summary>
	public abstract class RpcService
	{
		public RpcServices Parent { get; internal set; }

		public abstract string ServiceName { get; }
	}
}
