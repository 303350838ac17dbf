namespace com.torvinex.rpc.userservice
{
	/// <summary>
	/// Which user service call a request is.
	/// </summary>
	public enum ReqRepType
	{
		AllInOneLogin = 1,
		RecoverLogin = 2,
	}
}
