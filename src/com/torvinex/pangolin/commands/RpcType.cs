namespace com.torvinex.pangolin.commands
{
	/// <summary>
	/// The game service calls; the number is the rpc code sent on the wire.
	/// </summary>
	public enum RpcType
	{
		Sync = 1,
		UpdateProfileAudit = 2,
		CompleteRestoreAudit = 3,
		CompleteEventMission = 4,
		StartEvent = 5,
		StartEventMission = 6,
		UpdateLeagueRoom = 7,
		ConsumeRewards = 8,
		ConsumePurchase = 9,
		GetLeaderboard = 10,
	}
}
