/*
 * Declares the two outcomes a reply can report: OK or FAILED.
 */
namespace com.torvinex.rpc.userservice
{
	public enum ReqRepStatus
	{
		OK,
		FAILED,
	}
}
