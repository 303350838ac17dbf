using System;
using System.Collections;
using System.Collections.Generic;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.network;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// The rows of the global leaderboard fetched so far, by zero-based global index, and the
	/// player's own rank (one-based). Every fetched row and a changed rank are announced on the
	/// current profile's bus.
	/// </summary>
	public class GlobalLeaderboardModel : IDisposable
	{
		private readonly Dictionary<int, LeagueRoomEntryTO> entries = new Dictionary<int, LeagueRoomEntryTO>();
		private int? myPosition;
		private DateTime lastFetchTime = DateTime.MinValue;

		public GlobalLeaderboardModel(IPangolinCoroutineRunner coroutineRunner)
		{
		}

		/// <summary>
		/// A newly loaded profile is another player, so the cache is dropped.
		/// </summary>
		public void SetupProfileUtilListeners()
		{
			App.Instance.ProfileUtil.CurrentProfileBus.AddListener<LoadEvent>(OnProfileLoaded);
		}

		public void Dispose()
		{
			if (App.Instance != null && App.Instance.ProfileUtil != null)
			{
				App.Instance.ProfileUtil.CurrentProfileBus.RemoveListener<LoadEvent>(OnProfileLoaded);
			}
		}

		private void OnProfileLoaded(LoadEvent e)
		{
			ClearCache();
		}

		/// <summary>
		/// True once the last fetch is older than the configured time between fetches.
		/// </summary>
		public bool ShouldExpireCache()
		{
			float maxAge = GameConfigHandler.Instance.GlobalConfig.TopLeaderboardConstants.MinTimeBetweenFetches;
			return (DateTime.UtcNow - lastFetchTime).TotalSeconds > maxAge;
		}

		public void ClearCache()
		{
			entries.Clear();
			myPosition = null;
			lastFetchTime = DateTime.MinValue;
		}

		/// <summary>
		/// Fetches count rows from offset with the player's rank. A failed fetch changes nothing.
		/// </summary>
		public IEnumerator FetchRange(int offset, int count)
		{
			GetLeaderboardCommand command = new GetLeaderboardCommand(offset, count, true);
			yield return command.Fetch();
			if (command.Players == null)
			{
				yield break;
			}

			lastFetchTime = DateTime.UtcNow;
			for (int i = 0; i < command.Players.Length; i++)
			{
				entries[offset + i] = command.Players[i];
				App.Instance.ProfileUtil.CurrentProfileBus.Fire(new GlobalLeaderboardEntryUpdated { globalIndex = offset + i, entry = command.Players[i] });
			}

			if (command.MyPosition != myPosition)
			{
				myPosition = command.MyPosition;
				App.Instance.ProfileUtil.CurrentProfileBus.Fire(new GlobalLeaderboardMyPositionChanged());
			}
		}

		/// <summary>
		/// The fetched rows from offset on, up to count, stopping at the first row not fetched.
		/// </summary>
		public List<LeagueRoomEntryTO> GetRange(int offset, int count)
		{
			List<LeagueRoomEntryTO> range = new List<LeagueRoomEntryTO>();
			LeagueRoomEntryTO entry;
			for (int i = offset; i < offset + count && entries.TryGetValue(i, out entry); i++)
			{
				range.Add(entry);
			}
			return range;
		}

		public int? GetMyPosition()
		{
			return myPosition;
		}

		/// <summary>
		/// The player's fetched row, or one made from the profile: name, image, level and high
		/// score.
		/// </summary>
		public LeagueRoomEntryTO GetOrCreateMyEntry()
		{
			PlayerProfile profile = App.Instance.Profile;
			foreach (LeagueRoomEntryTO entry in entries.Values)
			{
				if (entry.Clide == profile.ServerClide)
				{
					return entry;
				}
			}

			return new LeagueRoomEntryTO
			{
				Clide = profile.ServerClide,
				PlayerInfo = new PlayerInfoTO { Name = profile.Name, ProfileImage = profile.ProfileImage, Level = profile.Resources.Level },
				Score = profile.Stats.Get(StatType.HighScore, StatScopeType.Global),
			};
		}

		/// <summary>
		/// The switch for the player's own pinned rows, kept in PlayerPrefs under its key; off unless set.
		/// </summary>
		public bool AmIABlackWidow()
		{
			return UnityEngine.PlayerPrefs.GetInt(PlayerPrefKeys.AmIABlackWidow, 0) == 1;
		}
	}
}
