using System;

/// <summary>
/// Follows the player's race score against the league room: who the next rival to beat is and
/// by how much.
/// </summary>
public class RivalTracker : ITickable
{
	/// <summary>
	/// Fired with this tracker and whether the player has set a new high score.
	/// </summary>
	public readonly Command<RivalTracker, bool> RivalChanged = new Command<RivalTracker, bool>();

	private GameSessionModel GameSession;
	private LeagueRoomModel LeagueRoom;

	public LeagueRoomEntryModel PlayerLeagueEntry { get; private set; }
	public LeagueRoomEntryModel CurrentRival { get; private set; }
	public LeagueRoomEntryModel LastRival { get; private set; }

	public long PlayerScore { get; private set; }
	public long RivalScore { get; private set; }

	public void Init(GameSessionModel gameSession, LeagueRoomModel leagueRoom)
	{
		GameSession = gameSession;
		LeagueRoom = leagueRoom;
	}

	/// <summary>
	/// Choosing the next rival from the room as the score rises is the race's rival rule.
	/// </summary>
	public void Tick(float deltaTime)
	{
		throw new NotImplementedException();
	}
}
