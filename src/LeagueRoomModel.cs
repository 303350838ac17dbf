using System;
using System.Collections.Generic;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

/// <summary>
/// The league room the player races against, as last received from the server.
/// </summary>
public class LeagueRoomModel
{
	public readonly List<LeagueRoomEntryModel> Entries = new List<LeagueRoomEntryModel>();

	private Dictionary<string, long> seenLeagueScores;

	/// <summary>
	/// Replaces the entries with the room's; a null room leaves none. Names show the sanitised
	/// form when the server sent one.
	/// </summary>
	public void RecieveNewData(LeagueRoomTO room)
	{
		Entries.Clear();
		if (room == null)
		{
			return;
		}
		foreach (LeagueRoomEntryTO entry in room.Entries)
		{
			PlayerInfoTO info = entry.PlayerInfo ?? new PlayerInfoTO();
			Entries.Add(new LeagueRoomEntryModel
			{
				Clide = entry.Clide,
				Name = string.IsNullOrEmpty(info.SanitisedName) ? info.Name : info.SanitisedName,
				PortraitSprite = info.ProfileImage,
				Level = info.Level,
				Score = entry.Score,
			});
		}
	}

	/// <summary>
	/// The scores (by clide) the player has already been shown; null forgets them.
	/// </summary>
	public void SetSeenLeagueScores(Dictionary<string, long> scores)
	{
		seenLeagueScores = scores;
	}

	/// <summary>
	/// Starts fetching fresh scores for the room: asks the server for the player's room of their
	/// tier (the answer comes back through RecieveNewData).
	/// </summary>
	public void StartRefresh()
	{
		LeagueRoomTemplate template = GameConfigHandler.Instance.GetLeagueRoom(App.Instance.Profile.LeagueTier);
		App.Instance.Network.EnqueueRequest(new UpdateLeagueRoomRpcCommand(template, false));
	}

	/// <summary>
	/// The level rivals of this room race at: the mean level of its entries, 1 for an empty room.
	/// </summary>
	public int RivalLevel
	{
		get
		{
			if (Entries.Count == 0)
			{
				return 1;
			}
			int total = 0;
			foreach (LeagueRoomEntryModel entry in Entries)
			{
				total += entry.Level;
			}
			return Math.Max(1, total / Entries.Count);
		}
	}

	/// <summary>
	/// The race score at which the room's boss appears: the score of the room's "BOSS" entry; no
	/// boss entry means it never appears.
	/// </summary>
	public long BossScoreToBeat
	{
		get
		{
			LeagueRoomEntryModel boss = Entries.Find(e => e.Clide == BossClide);
			return boss == null ? long.MaxValue : boss.Score;
		}
	}

	/// <summary>
	/// The vehicle the room's boss drives: the league boss of the player's tier (the tier-th boss
	/// of the config, the last one for higher tiers), none when the config has no league boss.
	/// </summary>
	public VehicleTemplate BossVehicle
	{
		get
		{
			VehicleTemplate[] bosses = GameConfigHandler.Instance.Data.LeagueBossVehicleDatabase;
			if (bosses.Length == 0)
			{
				return null;
			}
			return bosses[Math.Min(Math.Max(App.Instance.Profile.LeagueTier - 1, 0), bosses.Length - 1)];
		}
	}

	/// <summary>
	/// The clide the room's boss entry carries.
	/// </summary>
	public const string BossClide = "BOSS";
}
