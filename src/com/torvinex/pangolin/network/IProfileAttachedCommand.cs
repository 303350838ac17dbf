using com.torvinex.pangolin.model;
using com.torvinex.rpc;

namespace com.torvinex.pangolin.network
{
	/// <summary>
	/// A command that carries the player's profile; a profile save hands it the copy to send.
	/// </summary>
	public interface IProfileAttachedCommand : IAuditCommand
	{
		void SetProfile(UserProfileTO to);
	}
}
