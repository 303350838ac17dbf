/*
 * Sends a StartEventMission call: PopulateRequest copies the event and mission ids fixed at
 * construction into the request.
 */
using com.torvinex.pangolin.commands;

/// <summary>
/// Tells the server that an event mission has started.
/// </summary>
public class StartEventMissionRpcCommand : AbstractGameServiceRpc<StartEventMissionReq, StartEventMissionResp>
{
	private string eventId;
	private string missionId;

	public StartEventMissionRpcCommand(string eventId, string missionId)
	{
		this.eventId = eventId;
		this.missionId = missionId;
	}

	public override RpcType RpcEnumType { get { return RpcType.StartEventMission; } }

	protected override void PopulateRequest(StartEventMissionReq request)
	{
		request.eventId = eventId;
		request.missionId = missionId;
	}

	/// <summary>
	/// The answer is discarded, so nothing in the client's state depends on the server's reply.
	/// </summary>
	protected override void HandleResponse(StartEventMissionResp response) { }
}
