using com.torvinex.pangolin.commands;

/// <summary>
/// First game service call after login: fetches the account's stored profile (null for a new
/// account) and its league room. Nothing else in the queue is sent until it has finished.
/// </summary>
public class SyncRpcCommand : AbstractGameServiceRpc<SyncReq, SyncResp>
{
	public override RpcType RpcEnumType { get { return RpcType.Sync; } }

	protected override void PopulateRequest(SyncReq request) { }

	protected override void HandleResponse(SyncResp response)
	{
		NetworkManager network = App.Instance.Network;
		// A banned account's calls are answered with error 8025 (ConnectionProvider), so an answered sync says the
		// account is not banned: a ban from an earlier run is lifted.
		network.OnBanInfo(false);
		network.RecievedPlayerProfile(response.userProfile, response.applyProfile, response.isDebug, response.isHacker, response.hasIAPBlocked);
		network.RecievedLeagueRoom(response.leagueRoom);
		network.CheckRequestLeagueRoom();
		network.SyncCommandCompleted();
	}
}
