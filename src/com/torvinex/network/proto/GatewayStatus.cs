namespace com.torvinex.network.proto
{
	/// <summary>
	/// The gateway's verdict on the client, sent in every reply header.
	/// </summary>
	public enum GatewayStatus
	{
		OK,
		OUT_OF_DATE,
		MAINTENANCE_MODE,
		INVALID_SESSION,
	}
}
