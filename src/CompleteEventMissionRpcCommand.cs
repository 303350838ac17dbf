/*
 * Queues a persisted request telling the game service that an event mission is complete, carrying
 * the event id, mission id and a profile snapshot. The three values come in through the
 * constructor or through Load into fields. They go out through PopulateRequest when sent and
 * through SaveImpl when stored, so a command rebuilt by Load sends the same request it would have
 * sent before saving.
 */
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.network;
using com.torvinex.rpc;

public class CompleteEventMissionRpcCommand : AbstractPersistedGameServiceRpc<CompleteEventMissionReq, CompleteEventMissionResp, PersistedCompleteEventMission>, IProfileAttachedCommand, IPersistedNetworkRequest, IAuditCommand, INetworkCommand
{
	private string eventId;

	private string missionId;

	private UserProfileTO profile;

	public override RpcType RpcEnumType { get { return RpcType.CompleteEventMission; } }

	public CompleteEventMissionRpcCommand() { }

	public CompleteEventMissionRpcCommand(string eventId, string missionId)
	{
		this.eventId = eventId;
		this.missionId = missionId;
	}

	public void SetProfile(UserProfileTO to)
	{
		profile = (UserProfileTO)to.DeepCopy();
	}

	protected override void PopulateRequest(CompleteEventMissionReq request)
	{
		request.eventId = eventId;
		request.missionId = missionId;
		request.userProfile = profile;
	}

	/// <summary>
	/// Nothing is done with the response.
	/// </summary>
	protected override void HandleResponse(CompleteEventMissionResp response) { }
        
	/// <summary>
	/// Reports DoesNotSupercede for any later queued request, whatever its type.
	/// </summary>
	public override NetworkRequestSupercedability IsSupercededBy(IPersistedNetworkRequest subsequent) { return NetworkRequestSupercedability.DoesNotSupercede; }
    
	protected override void Load(PersistedCompleteEventMission item)
	{
		eventId = item.eventId;
		missionId = item.missionId;
		profile = item.userProfile;
	}

	public override PersistedCompleteEventMission SaveImpl() { return new PersistedCompleteEventMission() { eventId = eventId, missionId = missionId, userProfile = profile }; }

	public override bool DoesSendProfile() { return true; }

	public override string ToString() { return GetType().Name + " eventId: " + eventId + " missionId: " + missionId; }
}
