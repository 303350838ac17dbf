namespace com.torvinex.alliances
{
	/// <summary>
	/// An alliance of players.
	/// </summary>
	public interface IAlliance
	{
		string Id { get; }
		AllianceData Data { get; }
	}
}
