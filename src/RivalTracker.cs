using System.Collections.Generic;
using com.torvinex.pangolin.config;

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

	/// <summary>
	/// The player's own entry is the room's entry with the player's clide, or else one made from
	/// the profile with the player's high score.
	/// </summary>
	public void Init(GameSessionModel gameSession, LeagueRoomModel leagueRoom)
	{
		GameSession = gameSession;
		LeagueRoom = leagueRoom;
		PlayerProfile player = GameSession.Player;
		string clide = player.GetServerOrLocalClide();
		PlayerLeagueEntry = LeagueRoom.Entries.Find(e => e.Clide == clide) ?? new LeagueRoomEntryModel
		{
			Clide = clide,
			Name = player.Name,
			PortraitSprite = player.ProfileImage,
			Level = player.Resources.Level,
			Score = player.Stats.Get(StatType.HighScore, StatScopeType.Global),
		};
		CurrentRival = SelectRival(0);
		RivalScore = CurrentRival.Score;
	}

	/// <summary>
	/// The rival is the lowest score of the room (the player's own best among them) still above
	/// the race score; once every score is beaten it is the player's own entry, the top score holder.
	/// A change of rival makes the old one the last rival and is reported, with whether the race has
	/// beaten the player's best.
	/// </summary>
	public void Tick(float deltaTime)
	{
		PlayerScore = GameSession.TotalScore;
		LeagueRoomEntryModel rival = SelectRival(PlayerScore);
		if (rival != CurrentRival)
		{
			LastRival = CurrentRival;
			CurrentRival = rival;
			RivalScore = rival.Score;
			RivalChanged.Fire(this, PlayerScore > PlayerLeagueEntry.Score);
		}
	}

	private LeagueRoomEntryModel SelectRival(long score)
	{
		LeagueRoomEntryModel next = null;
		foreach (LeagueRoomEntryModel entry in Candidates())
		{
			if (entry.Score > score && (next == null || entry.Score < next.Score))
			{
				next = entry;
			}
		}
		return next ?? PlayerLeagueEntry;
	}

	private IEnumerable<LeagueRoomEntryModel> Candidates()
	{
		yield return PlayerLeagueEntry;
		foreach (LeagueRoomEntryModel entry in LeagueRoom.Entries)
		{
			if (entry.Clide != PlayerLeagueEntry.Clide)
			{
				yield return entry;
			}
		}
	}
}
