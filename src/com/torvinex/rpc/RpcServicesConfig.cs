using com.torvinex.network;

namespace com.torvinex.rpc
{
	/// <summary>
	/// Settings of RpcServices: pause handling, mocking and the connection settings.
	/// </summary>
	public class RpcServicesConfig
	{
		public bool AutoPauseResume;
		public int DefaultSecondsGivenToPause;
		public bool Mocked;
		public NetworkConfiguration NetConfig;
	}
}
