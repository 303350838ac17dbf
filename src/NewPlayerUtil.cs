/*
 * Builds the starting save data for a new or reset player and wipes local player data from the
 * device. CreateFreshProfileTo fills a transfer object from the game config, and
 * ResetPlayerToNewPlayer loads that object into a live profile. The delete methods remove the save
 * and cache files under the persistent data path along with the stored CINTA, then restart the app
 * only when asked. DeleteAllDeviceData also clears the username key, every PlayerPrefs entry and
 * the network transaction log.
 */
using System;
using System.IO;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using UnityEngine;

public static class NewPlayerUtil
{
	private const string CINTA_KEY = "CINTA";
	private const string USERNAME_KEY = "USERNAME";

	/// <summary>
	/// Missions is left empty when the config has no starting mission flow, so no mission starts
	/// active.
	/// </summary>
	public static UserProfileTO CreateFreshProfileTo(GameConfigHandler gameConfig)
	{
		UserProfileTO userProfileTO = new UserProfileTO();
		// The "local-" prefix plus a new GUID gives each fresh profile its own local id before any
		// server id exists.
		userProfileTO.LocalClide = "local-" + Guid.NewGuid();
		userProfileTO.Version = gameConfig.Data.GlobalConfig.SaveVersion;
		userProfileTO.MissionRank = gameConfig.Data.MissionRankDatabase[0].id;
		// The random roll is padded to five digits, so a roll of 42 gives the localized guest name
		// followed by "00042".
		userProfileTO.Name = Lang.TranWithoutDebug("name-guest", "Guest") + $"{UnityEngine.Random.Range(0, 99999):00000}";
		userProfileTO.ProfileImage = "ProfileImages/missing";
		userProfileTO.RequireNewName = true;
		// Four slots, filled below in a fixed order with one resource type at each of indices 0 to
		// 3.
		userProfileTO.Resources = new Resource[4];
		userProfileTO.Resources[0] = new Resource
		{
			type = ResourceType.PremiumCurrency,
			amount = gameConfig.Data.GlobalConfig.StartingPremiumCurrency
		};
		userProfileTO.Resources[1] = new Resource
		{
			type = ResourceType.SoftCurrency1,
			amount = gameConfig.Data.GlobalConfig.StartingSoftCurrency1
		};
		userProfileTO.Resources[2] = new Resource
		{
			type = ResourceType.SoftCurrency2,
			amount = gameConfig.Data.GlobalConfig.StartingMaxSoftCurrency2
		};
		userProfileTO.Resources[3] = new Resource
		{
			type = ResourceType.MaxSoftCurrency2,
			amount = gameConfig.Data.GlobalConfig.StartingMaxSoftCurrency2
		};
		userProfileTO.LeagueTier = 1;
		userProfileTO.LeaguePosition = 14;
		MissionTemplate[] startingMissionFlow = GameConfigHandler.Instance.Data.GlobalConfig.StartingMissionFlow;
		if (startingMissionFlow != null && startingMissionFlow.Length > 0)
		{
			userProfileTO.Missions = Array.ConvertAll(startingMissionFlow, (MissionTemplate s) => new MissionEntryTO
			{
				Mission = s.id,
				IsNew = true,
				Active = false,
				Current = 0L,
				Start = 0L
			});
		}
		else
		{
			userProfileTO.Missions = new MissionEntryTO[0];
		}
		// Activates the first N missions, where N is the smaller of the mission count and the
		// configured active count. With 5 missions and an active count of 3, indices 0 to 2 become
		// active. With no missions the loop never runs.
		for (int i = 0; i < Mathf.Min(userProfileTO.Missions.Length, GameConfigHandler.Instance.Data.GlobalConfig.ActiveMissionCount); i++)
		{
			userProfileTO.Missions[i].Active = true;
		}
		userProfileTO.RegistrationDateTs = DeviceSettings.RegistrationTimestamp;
		return userProfileTO;
	}

	public static void ResetPlayerToNewPlayer(PlayerProfile profile, GameConfigHandler gameConfig)
	{
		profile.PopulateFromTO(NewPlayerUtil.CreateFreshProfileTo(gameConfig));
	}

	/// <summary>
	/// Also removes the league and shop cache files, so no cached data from the deleted profile
	/// remains.
	/// </summary>
	public static void DeleteProfile(bool restartAfter = false)
	{
		DeleteProfileFiles();
		DeleteSaveFile(Application.persistentDataPath + "/LeagueCache.json");
		DeleteSaveFile(Application.persistentDataPath + PlayerShop.PlayerShopCacheFilename);
		CintaProvider.ClearCinta();
		if (restartAfter)
		{
			App.Instance.Restart();
		}
	}

	/// <summary>
	/// Removes the main save, its two alternates and the temporary save file.
	/// </summary>
	public static void DeleteProfileFiles()
	{
		DeleteSaveFile(Application.persistentDataPath + "/UserProfile.sav");
		DeleteSaveFile(Application.persistentDataPath + "/UserProfileAlt.sav");
		DeleteSaveFile(Application.persistentDataPath + "/UserProfileAlt2.sav");
		DeleteSaveFile(Application.persistentDataPath + "/UserProfile.sav.temp");
	}

	private static void DeleteSaveFile(string deleteFileName)
	{
		// File.Delete does not throw when the file is absent, so deleting saves that were never
		// written is harmless.
		File.Delete(deleteFileName);
	}

	public static void DeleteAllDeviceData()
	{
		NewPlayerUtil.DeleteProfile();
		CintaProvider.ClearCinta();
		Debug.Log("Cleared CINTA");
		EnvironmentPrefs.DeleteKey(NewPlayerUtil.USERNAME_KEY);
		Debug.Log("Cleared USERNAME");
		PlayerPrefs.DeleteAll();
		Debug.Log("Cleared all PlayerPrefs");
		NetworkTransactionLog.WipeTransactionLog();
		Debug.Log("Deleted transaction log");
	}
}
