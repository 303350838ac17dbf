namespace com.torvinex.rpc.userservice
{
	/// <summary>
	/// The credential a login sends.
	/// </summary>
	public enum LoginBy
	{
		CINTA,
		USERNAME,
	}
}
