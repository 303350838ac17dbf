using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.network;

/// <summary>
/// Asks for the league room of a room template: a refresh of the current tier, or a promotion
/// into it, which the player gets once the server has answered.
/// </summary>
public class UpdateLeagueRoomRpcCommand : AbstractGameServiceRpc<UpdateLeagueRoomReq, UpdateLeagueRoomResp>, IProfileAttachedCommand
{
	private LeagueRoomTemplate template;
	private bool promotion;
	private UserProfileTO profile;

	public UpdateLeagueRoomRpcCommand(LeagueRoomTemplate template, bool promotion)
	{
		this.template = template;
		this.promotion = promotion;
	}

	public override RpcType RpcEnumType { get { return RpcType.UpdateLeagueRoom; } }

	public void SetProfile(UserProfileTO to)
	{
		profile = (UserProfileTO)to.DeepCopy();
	}

	protected override void PopulateRequest(UpdateLeagueRoomReq request)
	{
		request.leagueRoomId = template.id;
		request.promotion = promotion;
		request.userProfile = profile;
	}

	protected override void HandleResponse(UpdateLeagueRoomResp response)
	{
		if (promotion)
		{
			App.Instance.Profile.LeaguePromotion(template.Tier);
		}
		App.Instance.Network.RecievedLeagueRoom(response.leagueRoom);
	}
}
