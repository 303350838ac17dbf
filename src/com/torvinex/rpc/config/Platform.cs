namespace com.torvinex.rpc.config
{
	/// <summary>
	/// The client platform reported in the analytics data; NA for any other.
	/// </summary>
	public enum Platform
	{
		NA,
		ANDROID,
		IOS,
		WINDOWS_PHONE,
		WEB,
	}
}
