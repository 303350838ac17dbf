using System;
using com.torvinex.pangolin.commands;
using com.torvinex.rpc;

/// <summary>
/// Asks the server whether a live event may start; the handler gets the answer, or null when the
/// call failed.
/// </summary>
public class StartEventCommand : AbstractGameServiceRpc<StartEventReq, StartEventResp>
{
	private string eventId;
	private Action<StartEventResp> responseHandler;

	public StartEventCommand(string eventId, Action<StartEventResp> responseHandler)
	{
		this.eventId = eventId;
		this.responseHandler = responseHandler;
	}

	public override RpcType RpcEnumType { get { return RpcType.StartEvent; } }

	protected override void PopulateRequest(StartEventReq request)
	{
		request.eventId = eventId;
	}

	protected override void HandleResponse(StartEventResp response)
	{
		responseHandler(response);
	}

	public override bool ReceivedError(RpcError error)
	{
		responseHandler(null);
		return base.ReceivedError(error);
	}
}
