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
	/// Starts fetching fresh scores for the room. Needs the league rules and the network.
	/// </summary>
	public void StartRefresh()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The level rivals of this room race at. Part of the league rules.
	/// </summary>
	public int RivalLevel
	{
		get { throw new NotImplementedException(); }
	}

	/// <summary>
	/// The race score at which the room's boss appears. Part of the league rules.
	/// </summary>
	public long BossScoreToBeat
	{
		get { throw new NotImplementedException(); }
	}

	/// <summary>
	/// The vehicle the room's boss drives. Part of the league rules.
	/// </summary>
	public VehicleTemplate BossVehicle
	{
		get { throw new NotImplementedException(); }
	}
}
