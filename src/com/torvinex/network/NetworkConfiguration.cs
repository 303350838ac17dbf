namespace com.torvinex.network
{
	/// <summary>
	/// Where and how to connect: host, port and SSL, timeouts in milliseconds, the retry count
	/// (0 = one try) and the log sink.
	/// </summary>
	public class NetworkConfiguration
	{
		public string host;
		public ushort port;
		public bool useSsl;
		public int connectionTimeout;
		public int retryCount;
		public int retryWaitTime;
		public INetworkLoggable logger;
	}
}
