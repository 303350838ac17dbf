namespace com.torvinex.network
{
	/// <summary>
	/// Why the connection failed.
	/// </summary>
	public enum NetworkErrorType
	{
		ConnectFailed,
		ConnectionLost,
		Timeout,
	}
}
