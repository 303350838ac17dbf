/*
 * Holds one player's saved state and the operations that change it: identity, league standing,
 * unlocked player upgrades, tutorial and onboarding progress, and a set of IProfileComponent parts
 * built in the constructor and kept in Components. Loading runs PopulateFromTO, which fills the
 * profile fields, then each component in Components order, then the counters, and
 * PostLoadProfileChecks then grants free unlocks. Saving runs PopulateToTO in the same pattern.
 * Rewards flow from AwardChest through ApplyReward or ApplySingleReward into ApplyResource. Eight
 * accum values in a UserCounters are kept equal to formulas over resources, high score and league
 * tier by hooks on resource changes, high-score stat updates and tier changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SAAppleMusic_Unity;
using UnityEngine;
using com.torvinex.eventbus;
using Util;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.config;
using lanraVo.Common;
using Pangolin.Utility;
using System.Diagnostics;
using System.Text;
using System.Security.Cryptography;

public class PlayerProfile : IPlayerProfile, IDisposable
{
	/// <summary>
	/// LocalClide is the last input to the hash in InitAccum8, so accum8 reflects the value it had
	/// when InitAccum8 last ran; GetServerOrLocalClide falls back to it when ServerClide is empty.
	/// </summary>
	public string LocalClide;
	public string ServerClide;
	public string Name;
	/// <summary>
	/// Kept in step with Name by SetNameAndProfileImage and rebuilt on load when the saved value is
	/// empty; saved as SanitisedName.
	/// </summary>
	private string sanitizedName;
	public string ProfileImage;
	public int LeaguePosition;
	public bool LeagueBossKilled;
    /// <summary>
    /// Compared against GlobalConfig.MinimumSaveVersion by IsDataValidToLoad before anything is
    /// loaded.
    /// </summary>
    public int Version;
    public ulong SendId;
    public DateTime RegistrationTime;

    public readonly PlayerGarage Garage;
    public readonly PlayerStats Stats;
	public readonly PlayerMissions Missions;
    public readonly PlayerSkins Skins;
	public readonly PlayerAds Videos;
	public readonly PlayerBuffs Buffs;
	public readonly PlayerShop Shop;
	public readonly PlayerSubscriptions Subscriptions;
	public readonly PlayerRewardCounter RewardCounter;
    public readonly PlayerAlliance Alliance;
	public readonly PlayerRaceBoosts RaceBoosts;

	/// <summary>
	/// Holds one entry per unlocked player upgrade type; being present means unlocked.
	/// UnlockUpgrade adds entries at level 0 with 1 star, and lookups use the first entry of a
	/// type.
	/// </summary>
	public List<UpgradeItem> ItemUpgrades = new List<UpgradeItem>();
	/// <summary>
	/// Holds DeeplinkReward ids, not the scheme refs passed to AwardDeepLinkReward, so two scheme
	/// refs that resolve to the same reward share one redemption.
	/// </summary>
	public List<string> RedeemedDeepLinkRewards = new List<string>();
	public List<string> CompletedTutorials = new List<string>();
	/// <summary>
	/// Ids of vehicles whose unlock requirements are met, which is separate from garage ownership;
	/// PostLoadProfileChecks adds to it without duplicates.
	/// </summary>
	public List<string> AvailableVehicles = new List<string>();
	public List<string> CompletedOnboardingFlows = new List<string>();
	public string DeeplinkRef;
	/// <summary>
	/// Changed only in LeaguePromotion and the tier-0 fixups, each followed by AddTierDelta so the
	/// counters stay consistent with the tier.
	/// </summary>
	public int LeagueTier { get; private set; }
	public PlayerResources Resources { get; private set; }
	public PlayerEvents Events { get; private set; }
	public EventBus EventBus { get; private set; }


	/// <summary>
	/// The order of this list is the order used for PopulateFromTO, PopulateToTO and Dispose across
	/// components.
	/// </summary>
	private List<IProfileComponent> Components = new List<IProfileComponent>();
	/// <summary>
	/// Replaced on load by a deep copy of the saved counters and deep-copied again on save, so the
	/// profile and a transfer object never share the instance.
	/// </summary>
	private UserCounters counters = new UserCounters();
	/// <summary>
	/// Stays DateTime.MinValue until RecordSyncTime is called.
	/// </summary>
	public DateTime LastSyncTime { get; private set;}

	public bool IsInMaintenanceMode;
	public bool RequireNewName;

	/// <summary>
	/// Fired only for Real operations: OnPlayerUpgraded after the cost is spent and the level
	/// raised, OnPlayerUpgradeUnlocked after the new UpgradeItem is added.
	/// </summary>
	public readonly Command<PlayerUpgrades, UpgradeType> OnPlayerUpgraded = new Command<PlayerUpgrades, UpgradeType>();
	public readonly Command<PlayerUpgrades, UpgradeType> OnPlayerUpgradeUnlocked = new Command<PlayerUpgrades, UpgradeType>();

	public enum UpgradeResult
	{
		Success,
		Error_InvalidUpgradeType,
		Error_UpgradeFeatureNotUnlocked,
		Error_MaxLevelReached,
		Error_InvalidLevelCostData,
		Error_CantAffordUpgrade,
		Error_InvalidTemplate

	}

	public enum UpgradeStarsResult
	{
		Success,
		Error_InvalidTemplate,
		Error_InvalidUpgradeType,
		Error_UpgradeHasNoStarLimit,
		Error_UpgradeNotUnlocked,
		Error_AlreadyAtMaximumStars,
	}

	public enum UnlockUpgradeResult
	{
		Success,
		Error_InvalidUpgradeType,
		Error_NotOwned,
		Error_UpgradeFeatureAlreadyUnlocked,
		Error_CantAffordUnlock,
		Error_InvalidTemplate,
		Error_RequirementNotMet,

	}

	public enum AwardChestResult
	{
		Success,
		Error_InvalidChest,
		Error_NoRewards,
	}

	public enum AwardDeepLinkRewardResult
	{
		Success,
		Failed_InvalidRefID,
		Failed_InvalidDeepLink,
		Failed_InvalidDeepLinkReward,
		Failed_DeepLinkAlreadyAwarded,
	}

	internal enum BuyResult
	{
		Unknown,
		Success,
		AppleMusicRequest,
		Error_CannotAfford,
	}

	/// <summary>
	/// Resources is built first and hooked to CounterResourceChange before any other component
	/// exists, so every later resource change reaches the counters. The StatUpdate listener is
	/// added before Stats.InitListeners runs.
	/// </summary>
	public PlayerProfile ()
	{
		LastSyncTime = DateTime.MinValue;
		EventBus = new EventBus();

		Components.Add( Resources = new PlayerResources( this ) );
		Resources.Changed.Add(CounterResourceChange);
		Resources.AddInternalChangedListener();

		Components.Add( Garage = new PlayerGarage( this ) );
		Components.Add( Stats = new PlayerStats( this ) );
		Components.Add( Missions = new PlayerMissions( this ) );
		Components.Add( Events = new PlayerEvents( this ) );
		Components.Add( Videos = new PlayerAds( this ) );
		Components.Add( Buffs = new PlayerBuffs( this ) );
		Components.Add( Skins = new PlayerSkins( this ) );
		Components.Add( Shop = new PlayerShop( this ) );
        Components.Add(RewardCounter = new PlayerRewardCounter(this));
		Components.Add (Subscriptions = new PlayerSubscriptions(this));
        Components.Add(Alliance = new PlayerAlliance(this));
		Components.Add( RaceBoosts = new PlayerRaceBoosts( this ));

        EventBus.AddListener<StatUpdate>(CounterStatChange);
        Stats.InitListeners();

		// Subscribes to a static event; Dispose removes this handler, so a profile that is never
		// disposed stays referenced by SAAppleMusic and keeps reacting to state changes.
		SAAppleMusic.OnAppleMusicStateChanged += HandleAppleMusicStateChanged;
    }

	/// <summary>
	/// Unsubscribes from the static music event first, then disposes each component in Components
	/// order.
	/// </summary>
	public void Dispose()
	{
		SAAppleMusic.OnAppleMusicStateChanged -= HandleAppleMusicStateChanged;

		foreach( IProfileComponent component in Components )
		{
			component.Dispose();
		}
	}

	/// <summary>
	/// Writes the platform and music subscription flags as 1 or 0 stats without the optional extra
	/// argument, then tries the one-time music gift; called at the end of PopulateFromTO.
	/// </summary>
	private void InitMusicStats()
	{
		Stats.Set(StatType.IsIosPlatform, (Application.platform == RuntimePlatform.IPhonePlayer) ? 1 : 0, null, false);
		Stats.Set(StatType.AppleMusicSub, IsMusicSetup() ? 1 : 0, null, false);

		CheckMusicGift();
	}

	private bool IsMusicSetup()
	{
		// Either of the two catalog or library statuses counts as set up; every other status
		// counts as not set up.
		return
			SAAppleMusic.AppleMusicStatus == eAppleMusicStatus.APPLE_MUSIC_CAN_PLAY_FROM_CATALOG || 
		SAAppleMusic.AppleMusicStatus == eAppleMusicStatus.APPLE_MUSIC_CAN_ADD_TO_CLOUD_MUSIC_LIBRARY;
	}

	private void CheckMusicGift()
	{
		// The gift is one-time per the global AppleMusicGiftClaimed stat, which is set only when
		// AwardChest returns Success, so an award that fails, such as a chest yielding no rewards,
		// leaves the gift claimable at the next check.
		long musicGiftClaimed = Stats.Get(StatType.AppleMusicGiftClaimed, (StatScopeType.Global));
		if (musicGiftClaimed == 0 && IsMusicSetup() && GameConfigHandler.Instance.Data.MusicConfig != null &&
		    GameConfigHandler.Instance.Data.MusicConfig.AppleMusicSyncReward != null)
		{
			if (AwardChest(GameConfigHandler.Instance.Data.MusicConfig.AppleMusicSyncReward,
			    "AppleMusic", true) == AwardChestResult.Success)
			{
				PangolinAnalytics.TrackAppleMusicSync();
				Stats.Set(StatType.AppleMusicGiftClaimed, 1, null, false);
			}
		}
	}

	private void HandleAppleMusicStateChanged(eIOSMusicLibraryStatus iosMusicStatus, eAppleMusicStatus appleMusicStatus, eStoreCountryCodeState storeCountryCodeState, string musicStoreCountry)
	{
		// Ignores the callback arguments and rereads SAAppleMusic.AppleMusicStatus through
		// IsMusicSetup, so the stat and gift check use the same source as at load.
		Stats.Set(StatType.AppleMusicSub, IsMusicSetup() ? 1 : 0, null, false);
		CheckMusicGift();
	}

	public string GetServerOrLocalClide()
	{
		// A null or empty ServerClide falls back to LocalClide; the result can still be null or
		// empty when both are.
		string clide = ServerClide;
		if( string.IsNullOrEmpty(clide) == true )
		{
			clide = LocalClide;
		}
		return clide;
	}
	public void CompleteOnboardingFlow(OnboardingFlowTemplate onboardingFlow)
	{
		// Repeat calls for the same flow id are no-ops, and MarkDirty runs only when a new id is
		// recorded.
		if (CompletedOnboardingFlows.Contains(onboardingFlow.id) == true)
		{
			return;
		}

		CompletedOnboardingFlows.Add(onboardingFlow.id);
		MarkDirty();
	}
	public bool PopulateFromTO( UserProfileTO userProfile )
	{
		// On a failed check it returns false before any field is touched, so the profile keeps its
		// previous state.
		if (IsDataValidToLoad( userProfile ) == false)
		{
			return false;
		}

		LocalClide = userProfile.LocalClide;
		ServerClide = userProfile.ServerClide;
        Version = userProfile.Version;
        SendId = userProfile.SendId;
        Name = userProfile.Name;
		sanitizedName = userProfile.SanitisedName;
		// A missing sanitized name is rebuilt from Name.
		if (string.IsNullOrEmpty(userProfile.SanitisedName))
		{
			Util.NameSanitizer sanitizer = new Util.NameSanitizer(GameConfigHandler.Instance.Data.NameConfig);
			sanitizedName = sanitizer.Sanitize(Name);
		}

		RequireNewName = userProfile.RequireNewName;
		IsInMaintenanceMode = userProfile.IsInMaintenanceMode;
		// Each list is copied into a new List, so later edits do not change the transfer object's
		// arrays; the arrays must be non-null because the List constructor rejects null.
		ItemUpgrades = new List<UpgradeItem>(userProfile.ItemUpgrades);
		CompletedTutorials = new List<string>(userProfile.CompletedTutorials);
		AvailableVehicles = new List<string>(userProfile.AvailableVehicles);
		CompletedOnboardingFlows = new List<string>(userProfile.CompletedOnboardingFlows);
		RedeemedDeepLinkRewards = new List<string>(userProfile.RedeemedDeepLinkRewards);
		DeeplinkRef = userProfile.DeeplinkRef;

		ProfileImage = userProfile.ProfileImage;

		LeagueTier = userProfile.LeagueTier;
		LeaguePosition = userProfile.LeaguePosition;
		LeagueBossKilled = userProfile.LeagueBossKilled;
		
		// Runs after the profile fields are set, in Components order, which also loads Resources
		// and Stats before the counters are handled below.
		foreach( IProfileComponent component in Components )
		{
			component.PopulateFromTO( userProfile );
		}

		// Saved counters are used as they are. Without them, SetupCounters computes every accum
		// from the resources and high score just loaded, so this must follow the component loop.
		if (userProfile.Counters != null)
        {
		    counters = userProfile.Counters.DeepCopy();
        }
		else
		{
			SetupCounters();
		}

		// A saved tier of 0 is treated as tier 1. AddTierDelta(1) follows the loaded
		// resources and counters, so the counters account for the added tier.
		if (LeagueTier == 0)
		{
			LeagueTier = 1;
			AddTierDelta(1);
		}

        // accum8 is always recomputed from the current high score and the hash, whatever value was
        // saved.
        InitAccum8(counters);

		InitMusicStats();
		InitVersionStats();

		return true;
	}

	/// <summary>
	/// ElementAtOrDefault yields 0 for any part the parse did not produce, so a result with three
	/// parts sets ClientVersionBuild to 0 rather than throwing.
	/// </summary>
	private void InitVersionStats()
	{
		int[] parsedVersion = VersionCompare.ParseVersion("1.35.1.5168");
		Stats.Set(StatType.ClientVersionMajor, parsedVersion.ElementAtOrDefault(0), null, false);
		Stats.Set(StatType.ClientVersionMinor, parsedVersion.ElementAtOrDefault(1), null, false);
		Stats.Set(StatType.ClientVersionBugfix, parsedVersion.ElementAtOrDefault(2), null, false);
		Stats.Set(StatType.ClientVersionBuild, parsedVersion.ElementAtOrDefault(3), null, false);
	
	}

    /// <summary>
    /// Builds a snapshot: lists go out as new arrays, counters as a deep copy, LastSaveSecs as the
    /// current UTC time in Unix seconds, and the registration timestamp comes from DeviceSettings.
    /// Components then write their own parts in Components order.
    /// </summary>
    public UserProfileTO PopulateToTO()
    {
        UserProfileTO userProfile = new UserProfileTO();

        userProfile.ServerClide = ServerClide;
		userProfile.LocalClide = LocalClide;
		userProfile.Version = Version;
		userProfile.Name = Name;
		userProfile.SanitisedName = sanitizedName;
		userProfile.ProfileImage = ProfileImage;
		userProfile.RegistrationDateTs = DeviceSettings.RegistrationTimestamp;
		userProfile.SendId = SendId;
		userProfile.ItemUpgrades = ItemUpgrades.ToArray();
		userProfile.CompletedTutorials = CompletedTutorials.ToArray();
		userProfile.AvailableVehicles = AvailableVehicles.ToArray();
		userProfile.CompletedOnboardingFlows = CompletedOnboardingFlows.ToArray();
		userProfile.RedeemedDeepLinkRewards = RedeemedDeepLinkRewards.ToArray();
		userProfile.DeeplinkRef = DeeplinkRef;
		userProfile.LeagueTier = LeagueTier;
		userProfile.LeaguePosition = LeaguePosition;
		userProfile.LeagueBossKilled = LeagueBossKilled;
		userProfile.LastSaveSecs = DateUtils.DateTimeToUnixSecs(DateTime.UtcNow);
		userProfile.RequireNewName = RequireNewName;
		userProfile.IsInMaintenanceMode = IsInMaintenanceMode;
		userProfile.Counters = counters.DeepCopy();

		foreach (IProfileComponent component in Components)
		{
			component.PopulateToTO( userProfile );
		}

		return userProfile;
    }

	/// <summary>
	/// Only sets flags; nothing is written until ProfileUtil saves.
	/// </summary>
	public void MarkDirty()
	{
		MarkDirty(false, false);
	}

	public void MarkDirty(bool forceSave, bool needsSendingSoon )
	{
		// NeedsSaving is always raised. NeedsSending is only raised here, never cleared, so
		// passing false leaves an earlier request to send in place.
		App.Instance.ProfileUtil.NeedsSaving = true;

		if( App.Instance.ProfileUtil.NeedsSending == false && needsSendingSoon == true)
		{
			App.Instance.ProfileUtil.NeedsSending = needsSendingSoon;
		}

		// forceSave triggers SaveAndSend right away instead of waiting for ProfileUtil to act on
		// the flags.
		if (forceSave == true)
		{
		    App.Instance.ProfileUtil.SaveAndSend(null);
		}
	}

    public void UpdateScoreStats( long newScore )
	{
        // Counts a beaten high score before the stat is raised. Example: HighScore 500 and
        // newScore 700 adds 1 to HighScoresBeaten and sets 700; a score of 500 or 400 changes
        // neither.
        if( newScore > Stats.Get( StatType.HighScore, StatScopeType.Global ) )
		{
            Stats.Add(StatType.HighScoresBeaten, 1 );
		}

        // The predicate is true only when newScore exceeds the current value, so a lower score
        // leaves HighScore as it is.
        Stats.Set(StatType.HighScore, newScore, (long current) => newScore > current);
    }

	public void SetNameAndProfileImage( string name, string profileImage )
	{
		// Sanitizing and the NameChanges count happen only when the name differs; the image,
		// analytics, MarkDirty and the PlayerDetailsChangedEvent happen on every call.
		if (Name != name)
		{
			Name = name;
			NameSanitizer sanitizer = new Util.NameSanitizer (GameConfigHandler.Instance.Data.NameConfig);
			sanitizedName = sanitizer.Sanitize (name);
			Stats.Add (StatType.NameChanges, 1);
		}

		ProfileImage = profileImage;

		PangolinAnalytics.TrackUserProperties();

		MarkDirty();

		EventBus.Fire(new PlayerDetailsChangedEvent(){PlayerProfile = this});
	}

	public void StopMaintenanceMode()
	{
		// Both maintenance toggles do nothing when already in the requested state, so
		// App.UpdateMaintenanceMode runs only on a real change.
		if (IsInMaintenanceMode == false)
		{
			return;
		}

		IsInMaintenanceMode = false;
		App.Instance.UpdateMaintenanceMode();
	}

	public void StartMaintenanceMode()
	{
		if (IsInMaintenanceMode == true)
		{
			return;
		}

		IsInMaintenanceMode = true;
		App.Instance.UpdateMaintenanceMode();
	}

	/// <summary>
	/// Checks every tutorial not yet completed against its stat and fires TutorialStartedEvent on a
	/// match. Only OnceOnly templates are recorded, so any other template fires again on each call
	/// while its condition holds. This method calls no MarkDirty.
	/// </summary>
	public void CheckTutorials()
	{
		foreach( TutorialTemplate template in GameConfigHandler.Instance.Data.TutorialDatabase )
		{
			if (CompletedTutorials.Contains(template.id) == true)
			{
				continue;
			}

			long statAmount = Stats.Get(template.Stat);

			bool testCondition = false;
			// Example: Test GreaterThanOrEqual with Amount 3 matches a stat of 3 or more. A Test
			// value not listed leaves testCondition false, so that tutorial never fires.
			switch( template.Test )
			{
			case EqualityType.EqualTo:
				testCondition = statAmount == template.Amount;
				break;

			case EqualityType.LessThan:
				testCondition = statAmount < template.Amount;
				break;

			case EqualityType.GreaterThan:
				testCondition = statAmount > template.Amount;
				break;

			case EqualityType.LessThanOrEqual:
				testCondition = statAmount <= template.Amount;
				break;

			case EqualityType.GreaterThanOrEqual:
				testCondition = statAmount >= template.Amount;
				break;

			case EqualityType.NotEqual:
				testCondition = statAmount != template.Amount;
				break;
			}


			if (testCondition == true)
			{
				EventBus.Fire(new TutorialStartedEvent(){TutorialTemplate = template});
				if (template.OnceOnly == true)
				{
					CompletedTutorials.Add(template.id);
				}
			}
		}
	}

	/// <summary>
	/// Grants what a loaded profile should already have: the starting vehicle, any vehicle whose
	/// requirements are met (marked available), vehicles, drone and vehicle upgrades, and player
	/// upgrades with no unlock cost. It then applies the tier fixup and mirrors currency balances
	/// into stats.
	/// </summary>
	public void PostLoadProfileChecks()
	{
		Garage.UnlockVehicle(GameConfigHandler.Instance.Data.GlobalConfig.StartingVehicle);
		if (AvailableVehicles.Contains(GameConfigHandler.Instance.Data.GlobalConfig.StartingVehicle.id) == false)
		{
			AvailableVehicles.Add(GameConfigHandler.Instance.Data.GlobalConfig.StartingVehicle.id);
		}

		foreach( VehicleTemplate vehicle in GameConfigHandler.Instance.Data.PlayerVehicleDatabase )
		{
			List<object> unlockedBy = Garage.CheckVehicleUnlockValidation(vehicle);
			// A null or empty list means no requirement is unmet. VehicleAvailableEvent fires on
			// ProfileUtil.CurrentProfileBus, not this profile's EventBus, and only the first time
			// the id is added.
			if (unlockedBy == null || unlockedBy.Count == 0)
			{
				if (AvailableVehicles.Contains(vehicle.id) == false)
				{
					AvailableVehicles.Add(vehicle.id);
                    App.Instance.ProfileUtil.CurrentProfileBus.Fire(new VehicleAvailableEvent(){VehicleTemplate = vehicle});
				}
			}

			// A vehicle with no unlock cost is put in the garage even when its requirements are
			// not met.
			if (vehicle.unlockCost == null)
			{
				Garage.UnlockVehicle(vehicle);
			}
		}

		foreach (VehicleTemplate vehicleTransform in GameConfigHandler.Instance.Data.TransformationVehicleDatabase)
		{
			List<object> vehicleUnlockStatuses = Garage.CheckVehicleUnlockValidation(vehicleTransform);
			if (vehicleUnlockStatuses == null || vehicleUnlockStatuses.Count == 0)
			{
				if (!AvailableVehicles.Contains(vehicleTransform.id))
				{
					AvailableVehicles.Add(vehicleTransform.id);
					App.Instance.ProfileUtil.CurrentProfileBus.Fire(new VehicleAvailableEvent()
					{
						VehicleTemplate = vehicleTransform
					});
				}
			}

			if (vehicleTransform.unlockCost == null)
			{
				Garage.UnlockVehicle(vehicleTransform);
			}
		}

		foreach( VehicleProfileTO vehicleProfile in Garage.Vehicles )
		{
			VehicleTemplate template = GameConfigHandler.Instance.GetVehicleById(vehicleProfile.Template);

			foreach( UpgradeItem upgradeItem in template.upgradeOptions )
			{
				if (upgradeItem.unlockCost == null)
				{
					Garage.UnlockVehicleUpgrade(template, upgradeItem.upgradeType);
				}
			}
		}

		foreach( DroneProfileTO droneProfile in Garage.Drones )
		{
			DroneTemplate template = GameConfigHandler.Instance.GetDroneById(droneProfile.Template);

			foreach( UpgradeItem upgradeItem in template.upgradeOptions )
			{
				if (upgradeItem.unlockCost == null)
				{
					Garage.UnlockDroneUpgrade(template, upgradeItem.upgradeType);
				}
			}
		}

		foreach( UpgradeItem upgradeItem in GameConfigHandler.Instance.Data.GlobalConfig.PlayerUpgradeSet.upgradeOptions )
		{
			if (upgradeItem.unlockCost == null)
			{
				// UnlockUpgrade still checks requirements and reports already-unlocked types, so
				// repeat calls after every load leave existing upgrades untouched.
				UnlockUpgrade(GameConfigHandler.Instance.Data.GlobalConfig.PlayerUpgradeSet, upgradeItem.upgradeType);
			}
		}

		if (LeagueTier == 0)
		{
			LeagueTier = 1;
			AddTierDelta(1);
		}

		// Mirrors loaded balances into stats, so stat reads such as CheckTutorials and the
		// requireStat check in CheckUnlockValidation see them.
		Stats.Set(StatType.SoftCurrency1Amount, Resources.Get(ResourceType.SoftCurrency1));
		Stats.Set(StatType.SoftCurrency2Amount, Resources.Get(ResourceType.SoftCurrency2));
		Stats.Set(StatType.PremiumCurrencyAmount, Resources.Get(ResourceType.PremiumCurrency));
		Stats.Set(StatType.SoftCurrency2MaxAmount, Resources.Get(ResourceType.MaxSoftCurrency2));
		Stats.Set(StatType.EventCurrency1Amount, Resources.Get(ResourceType.EventCurrency1));
		Stats.Set(StatType.PickupCurrency1Amount, Resources.Get(ResourceType.PickupCurrency1));
	}
	
	/// <summary>
	/// Rejects null data, saves older than MinimumSaveVersion, and saves holding any vehicle whose
	/// template id is not in the current config. Example: MinimumSaveVersion 5 and a saved Version
	/// of 4 gives false.
	/// </summary>
	bool IsDataValidToLoad( UserProfileTO userProfile )
	{
		if (userProfile == null)
		{
			return false;
		}

		if (userProfile.Version < GameConfigHandler.Instance.Data.GlobalConfig.MinimumSaveVersion)
		{
			return false;
		}

		foreach (VehicleProfileTO vehicleProfile in userProfile.Vehicles)
		{
			if (GameConfigHandler.Instance.GetVehicleById(vehicleProfile.Template) == null)
			{
				return false;
			}
		}

		return true;
	}
	
	public AwardDeepLinkRewardResult AwardDeepLinkReward(string refID, OpTypes op = OpTypes.Real)
	{
		if (string.IsNullOrEmpty(refID))
		{
			return AwardDeepLinkRewardResult.Failed_InvalidRefID;
		}

		// Looked up by schemeRef, but redemption is tracked by the reward's id.
		DeeplinkReward DLReward = ArrayUtils.Find(GameConfigHandler.Instance.Data.DeeplinkRewards, s=> s.schemeRef == refID);
		if (DLReward == null)
		{
			return AwardDeepLinkRewardResult.Failed_InvalidDeepLink;
		}

		if (DLReward.reward == null)
		{
			return AwardDeepLinkRewardResult.Failed_InvalidDeepLinkReward;
		}

		if (RedeemedDeepLinkRewards.Contains(DLReward.id) == true)
		{
			return AwardDeepLinkRewardResult.Failed_DeepLinkAlreadyAwarded;
		}

		// A non-Real call stops after the checks and returns Success without awarding or marking
		// anything, which lets callers test eligibility.
		if (op == OpTypes.Real)
		{
			if( AwardChest( DLReward.reward, "DeepLink", true) == AwardChestResult.Success)
			{
				// The id is recorded only when AwardChest returns Success.
				RedeemedDeepLinkRewards.Add(DLReward.id);
			}
			MarkDirty();
		}

		return AwardDeepLinkRewardResult.Success;
	}

    public void SetDeeplinkRef(string refId)
    {
        // Must not overwrite existing data. Once set it cannot be changed.

        if(string.IsNullOrEmpty(DeeplinkRef))
            DeeplinkRef = refId;        
    }


    /// <summary>
    /// Returns null when the template has no option of this type, otherwise a list of the unmet
    /// requirement objects, which is empty when all are met. Example: requirePlayerLevel 10 with
    /// Resources.Level 8 puts that requirement in the list.
    /// </summary>
    public List<object> CheckUnlockValidation( PlayerUpgrades template, UpgradeType type )
	{
		List<object> invalidRequirements = new List<object>();

		UpgradeItem upgradeOption = ArrayUtils.Find( template.upgradeOptions, s => s.upgradeType == type );
		if (upgradeOption == null)
		{
			return null;
		}

		VehicleUnlockRequirementOtherVehicle requireVehicle = upgradeOption.requireOtherVehicle;
		if (requireVehicle != null)
		{
			VehicleProfileTO foundVehicle = Garage.Vehicles.Find( s=> s.Template == requireVehicle.vehicle_id );
			if (foundVehicle == null)
			{
				invalidRequirements.Add(requireVehicle);
			}
		}

		VehicleUnlockRequirementPlayerLevel requirePlayerLevel = upgradeOption.requirePlayerLevel;
		if (requirePlayerLevel != null)
		{
			if (Resources.Level < requirePlayerLevel.level)
			{
				invalidRequirements.Add(requirePlayerLevel);
			}
		}

		VehicleUnlockRequirementStat requireStat = upgradeOption.requireStat;
		if (requireStat != null)
		{
			// The stat is read without a scope argument and compared as a float against the
			// requirement value.
			float currentStat = Stats.Get(requireStat.stat);
			if (currentStat < requireStat.value)
			{
				invalidRequirements.Add(requireStat);
			}
		}

		return invalidRequirements;
	}
	
	/// <summary>
	/// Returns 0 both for a locked upgrade and for one at level 0; use IsUpgradeUnlocked to tell
	/// them apart.
	/// </summary>
	public int GetUpgradeLevel(UpgradeType type)
	{
		foreach (UpgradeItem item in ItemUpgrades)
		{
			if (item.upgradeType == type)
			{
				return item.level;
			}
		}
		return 0;
	}
	
	public Resource GetUpgradeCost(PlayerUpgrades template, UpgradeType type)
	{
		int level = GetUpgradeLevel(type);
		int maxLevel = GetUpgradeMaxLevel(template, type);
		// Returns null when the next level would reach maxLevel. Example: maxLevel 5 at level 3
		// returns levelCost[3]; at level 4 the check 5 >= 5 returns null. The levelCost index is
		// not bounds-checked here.
		if ((level + 1) >= maxLevel)
		{
			return null;
		}
		
		UpgradeItem upgradeOption = ArrayUtils.Find(template.upgradeOptions, s => s.upgradeType == type);
		if (upgradeOption == null)
		{
			return null;
		}
		
		UpgradeItem item = ArrayUtils.Find(template.upgradeOptions, s => s.upgradeType == type);
		if (item == null)
		{
			return null;
		}

		return upgradeOption.levelCost[level];
	}

	/// <summary>
	/// Returns 0 when the template is null or lacks the type, otherwise the option's maxLevel with
	/// no star limit applied.
	/// </summary>
	public int GetUpgradeMaxLevel(PlayerUpgrades template, UpgradeType type)
	{
		int defaultRet = 0;
		if (template == null)
		{
			return defaultRet;
		}
		
		UpgradeItem upgradeOption = ArrayUtils.Find(template.upgradeOptions, s => s.upgradeType == type);
		if (upgradeOption == null)
		{
			return defaultRet;
		}
		
		UpgradeItem item = ArrayUtils.Find(template.upgradeOptions, s => s.upgradeType == type);
		if (item == null)
		{
			return defaultRet;
		}
		
		return upgradeOption.maxLevel;
	}

	public bool IsUpgradeUnlocked(UpgradeType type)
	{
		foreach (UpgradeItem item in ItemUpgrades)
		{
			if (item.upgradeType == type)
			{
                return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks in order: template, option, unlocked entry, level limit, cost data, affordability.
	/// Only a Real call spends, raises the level, fires OnPlayerUpgraded and marks dirty; any other
	/// call returns Success after the checks.
	/// </summary>
	public UpgradeResult Upgrade(PlayerUpgrades template, UpgradeType type, OpTypes opType = OpTypes.Real)
	{
		if (template == null)
		{
			return UpgradeResult.Error_InvalidTemplate;
		}
		
		UpgradeItem upgradeOption = ArrayUtils.Find(template.upgradeOptions, s => s.upgradeType == type);
		if (upgradeOption == null)
		{
			return UpgradeResult.Error_InvalidUpgradeType;
		}

		UpgradeItem item = ItemUpgrades.Find(s => s.upgradeType == type);
		if (item == null)
		{
			return UpgradeResult.Error_UpgradeFeatureNotUnlocked;
		}

		// With stars the limit grows with owned stars. Example: levelsPerStar 5 and item.stars 2
		// gives maximumLevel 9, and the check below allows upgrades while level is below 8, so
		// level 8 is the highest reached. Without stars and maxLevel 5, level 4 is the highest.
		int maximumLevel = upgradeOption.stars <= 0 ? upgradeOption.maxLevel : 
			(item.stars  * upgradeOption.levelsPerStar) - 1;

		if (item.level >= maximumLevel - 1)
		{
			return UpgradeResult.Error_MaxLevelReached;
		}

		if (upgradeOption.levelCost.Length <= item.level)
		{
			return UpgradeResult.Error_InvalidLevelCostData;
		}
		
		// levelCost is indexed by the current level, so each entry is the price of moving from
		// that level to the next.
		Resource cost = upgradeOption.levelCost[ item.level ];
		if (cost == null)
		{
			return UpgradeResult.Error_InvalidLevelCostData;
		}
		
		if (Resources.CanAfford(cost) == false)
		{
			if (opType == OpTypes.Real)
			{
				// The reported shortfall is the cost amount minus the current balance of that
				// resource type; it is only reported for Real calls.
				PangolinAnalytics.TrackInGameInsufficientPurchase(template.id, cost, cost.amount - App.Instance.Profile.Resources.Get(cost.type));
			}
			return UpgradeResult.Error_CantAffordUpgrade;
		}
		
		if (opType == OpTypes.Real)
		{
			Resources.Spend(cost);
			item.level++;

			OnPlayerUpgraded.Fire(template, type);

			// The sound and purchase tracking are skipped for free levels.
			if (cost.amount > 0)
			{
				if ( upgradeOption != null && string.IsNullOrEmpty(upgradeOption.sfx) == false)
				{
					App.Instance.Sound.Play(upgradeOption.sfx);
				}
				PangolinAnalytics.TrackIGPurchase(template.id, "Pickup", type, cost);
			}
			MarkDirty();
		}

		return UpgradeResult.Success;
	}

	public UpgradeStarsResult UpgradeStars(PlayerUpgrades template, UpgradeType type, OpTypes opType = OpTypes.Real)
	{
		if (template == null)
		{
			return UpgradeStarsResult.Error_InvalidTemplate;
		}
		
		UpgradeItem upgradeOption = ArrayUtils.Find(template.upgradeOptions, s => s.upgradeType == type);
		if (upgradeOption == null)
		{
			return UpgradeStarsResult.Error_InvalidUpgradeType;
		}

		// An option with stars set to 0 has no star limit, so this method refuses it.
		if (upgradeOption.stars == 0)
		{
			return UpgradeStarsResult.Error_UpgradeHasNoStarLimit;
		}

		UpgradeItem item = ItemUpgrades.Find(s => s.upgradeType == type);
		if (item == null)
		{
			return UpgradeStarsResult.Error_UpgradeNotUnlocked;
		}
		// item.stars never passes the option's stars through this method; each Real call adds one,
		// which raises Upgrade's level limit by levelsPerStar.
		if (item.stars >= upgradeOption.stars)
		{
			return UpgradeStarsResult.Error_AlreadyAtMaximumStars;
		}
		
		if (opType == OpTypes.Real)
		{
			item.stars++;
		}

		return UpgradeStarsResult.Success;
	}

	public UnlockUpgradeResult UnlockUpgrade(PlayerUpgrades template, UpgradeType type, OpTypes opType = OpTypes.Real)
	{
		if (template == null)
		{
			return UnlockUpgradeResult.Error_InvalidTemplate;
		}
		
		UpgradeItem upgradeOption = ArrayUtils.Find(template.upgradeOptions, s => s.upgradeType == type);
		if (upgradeOption == null)
		{
			return UnlockUpgradeResult.Error_InvalidUpgradeType;
		}

		// Requirement failures are reported before the already-unlocked check, so an unlocked
		// upgrade whose requirements later fail returns Error_RequirementNotMet.
		List<object> invalidRequirements = CheckUnlockValidation(template, type);
		if (invalidRequirements.Count > 0)
		{
			return UnlockUpgradeResult.Error_RequirementNotMet;
		}

		UpgradeItem existingUpgrade = ItemUpgrades.Find(s => s.upgradeType == type);
		if (existingUpgrade != null)
		{
			return UnlockUpgradeResult.Error_UpgradeFeatureAlreadyUnlocked;
		}

		// A null unlockCost makes the unlock free, which is how PostLoadProfileChecks grants free
		// player upgrades.
		Resource cost = upgradeOption.unlockCost;
		if (cost != null && Resources.CanAfford(cost) == false)
		{
			return UnlockUpgradeResult.Error_CantAffordUnlock;
		}

        if (opType == OpTypes.Real)
		{
			if (cost != null)
			{
				Resources.Spend(cost);
			}

			ItemUpgrades.Add(new UpgradeItem(){level=0, upgradeType=type, stars=1});
			OnPlayerUpgradeUnlocked.Fire(template, type);

            MarkDirty();
		}

		return UnlockUpgradeResult.Success;
	}

	public void LeaguePromotion( int toTier )
	{
		// Rewards come from the room of the tier being left and are added before LeagueTier
		// changes, so the resource hooks use the old tier and AddTierDelta then uses the balances
		// after the rewards. Example: tier 2 to 3 pays room 2's rewards and applies a delta of 1.
		LeagueRoomTemplate rewardsTemplate = GameConfigHandler.Instance.GetLeagueRoom( LeagueTier );
		foreach (Resource reward in rewardsTemplate.Rewards)
		{
			Resources.Add( reward );
		}

		// The delta can be zero or negative when toTier is not above the current tier;
		// AddTierDelta handles either sign.
		int tierDelta = toTier - LeagueTier;
		LeagueTier = toTier;
		AddTierDelta(tierDelta);
		
		LeagueBossKilled = false;
		Stats.Add(StatType.LeaguePromotions, 1);

		MarkDirty ();

		EventBus.Fire(new LeaguePromotionEvent(){League = toTier});
	}
	/// <summary>
	/// Picks rewards by chest type, fires ChestAwardingEvent before any of them are applied,
	/// applies them, fires BoxedGachaCountUpdatedEvent at most once, then marks dirty. An unknown
	/// chest type returns Error_InvalidChest before anything else happens.
	/// </summary>
	public AwardChestResult AwardChest(ChestTemplate chest, string source, bool addToPurchaseStats = false, bool userInitiated = false)
	{
		if (chest == null)
		{
			return AwardChestResult.Error_InvalidChest;
		}
		
		List<Reward> storedRewards = new List<Reward>();
		Reward[] rewards = chest.GetRewards();
		switch (chest.chestType)
		{
			case ChestType.All:
				{
					// the "all" chest just stores all of the rewards to award
					storedRewards.AddRange(rewards);
					break;
				}
				
			case ChestType.Gacha_Any:
				{
					// Weights are Weighting times quantity. Example: entries (2, 3) and (1, 4)
					// weigh 6 and 4, so the first is picked 60% of the time.
					Reward storedReward = rewards.SelectWeighted(r => r.Weighting * r.quantity);

					if (storedReward != null)
					{
						// only store a single reward for the gacha type chests
						storedRewards.Add(storedReward);
					}
					
					break;
				}

			case ChestType.Gacha_Box:
				{
					// Counts already handed out lower the weight. Example: Weighting 2, quantity 5
					// and 3 already awarded weighs 4; fully awarded entries weigh 0, and when
					// SelectWeighted returns null the chest ends with Error_NoRewards.
					Reward storedReward = rewards.SelectWeighted(r =>
					{
						int rewardsAwarded = RewardCounter.GetNumRewards(r);
						return r.Weighting * Mathf.Max(0, r.quantity - rewardsAwarded);
					});

					if (storedReward != null)
					{
						// only store a single reward for the gacha type chests
						storedRewards.Add(storedReward);
					}

					break;
				}
				
			default:
				{
					return AwardChestResult.Error_InvalidChest;
				}
		}
		
		if (storedRewards.Count == 0)
		{
			// no rewards were stored, do nothing
			return AwardChestResult.Error_NoRewards;
		}

		EventBus.Fire(new ChestAwardingEvent(){ChestTemplate = chest, Rewards = storedRewards.ToArray(), UserInitiated = userInitiated});	
		
		bool hasRewardAddedOrUpdated = false;
		for (int i=0; i<storedRewards.Count; i++)
		{
			Reward storedReward = storedRewards[i];
			
			// The count is read before applying, so the comparison below detects whether applying
			// this reward changed the RewardCounter's count.
			var rewardsAwarded = RewardCounter.GetNumRewards(storedReward);
			// An All chest applies each reward quantity times; a gacha pick is applied once.
			if (chest.chestType == ChestType.All)
			{
				ApplyReward(storedReward, source, addToPurchaseStats);
			}
			else
			{
				ApplySingleReward(storedReward, source, addToPurchaseStats);
			}
			
			if (hasRewardAddedOrUpdated == false)
			{
				var rewardsAwardedAfterAddingReward = RewardCounter.GetNumRewards(storedReward);
				if (rewardsAwarded != rewardsAwardedAfterAddingReward)
				{
					// the chest now has more rewards
					hasRewardAddedOrUpdated = true;
				}
			}

		}
		
		if (hasRewardAddedOrUpdated == true)
		{
			EventBus.Fire(new BoxedGachaCountUpdatedEvent());
		}
		
		MarkDirty();
		
		return AwardChestResult.Success;
	}
	internal void ApplyReward(Reward reward, string source, bool addToPurchaseStats = false)
	{
		// A quantity of zero or less applies nothing.
		for (int i = 0; i < reward.quantity; i++)
		{
			ApplySingleReward(reward, source, addToPurchaseStats);
		}
	}
	/// <summary>
	/// Dispatches on the reward's runtime type; trackReward and amountReward start as "Reward" and
	/// the reward quantity and are replaced per type for analytics. A type not listed changes
	/// nothing but is still tracked.
	/// </summary>
	internal void ApplySingleReward(Reward reward, string source, bool addToPurchaseStats = false)
	{
		string trackReward = "Reward";
		long amountReward = reward.quantity;




		if (reward is CurrencyReward)
		{
			CurrencyReward currencyReward = (CurrencyReward)reward;
			if (currencyReward.Currency != null)
			{
				// The amount comes from RewardUtil for the current level and is added with
				// permanent buff modifiers applied and without the UI update.
				int modifiedRewardAmt = RewardUtil.GetModifiedRewardAmountAtCurrentLevel(currencyReward);
				ApplyResource(currencyReward.Currency.type, modifiedRewardAmt, addToPurchaseStats, false, true);
				trackReward = currencyReward.Currency.type.ToString();
				amountReward = modifiedRewardAmt;

                // If the reward is for max currency
				if (currencyReward.Currency.type == ResourceType.MaxSoftCurrency2)
				{
					// if the user has less than the cap, then update the non max currency to the max amount
					int topUpAmount = 0;
					// Top-up is the larger of the gap to the SoftCurrency2 cap and the reward
					// amount. Example: cap 100, balance 60 and reward 20 adds 40; at balance 100
					// the gap is 0, so 20 is added.
					if (Resources.Get(ResourceType.SoftCurrency2) < Resources.GetCap(ResourceType.SoftCurrency2))
					{
						// get the amount of currency2 to top us up
						topUpAmount = Resources.GetCap(ResourceType.SoftCurrency2) - Resources.Get(ResourceType.SoftCurrency2);
					}
					if (topUpAmount < modifiedRewardAmt)
					{
						topUpAmount = modifiedRewardAmt;
					}
						
					// add the amount to currency2
					ApplyResource(ResourceType.SoftCurrency2, topUpAmount, addToPurchaseStats, true, true);
					amountReward = topUpAmount;

				}


			}
		}
		else if (reward is PlayerBuffReward)
		{
			PlayerBuffReward playerBuffReward = (PlayerBuffReward)reward;
			Buffs.AddBuff(playerBuffReward.PlayerBuff);
			trackReward = playerBuffReward.PlayerBuff.Id;
		}
		else if (reward is DroneReward)
		{
			DroneReward playerDroneReward = (DroneReward)reward;

			// A drone already unlocked gains a star instead; the star result does not affect
			// anything else here.
			PlayerGarage.UnlockDroneResult droneUnlock = Garage.UnlockDrone(playerDroneReward.Drone);
			switch (droneUnlock)
			{
				case PlayerGarage.UnlockDroneResult.Error_AlreadyUnlocked:
				{
					PlayerGarage.UpgradeDroneStarsResult upgradeDroneResult = Garage.UpgradeDroneStars(playerDroneReward.Drone);
					if (upgradeDroneResult != PlayerGarage.UpgradeDroneStarsResult.Success)
					{
					}

					break;
				}
				case PlayerGarage.UnlockDroneResult.Success:
				{
					break;
				}
				default:
					break;
			}
			trackReward = playerDroneReward.Drone.id;

		}
		else if (reward is SkinReward)
		{
			SkinReward playerSkinReward = (SkinReward)reward;

			Skins.UnlockSkin(playerSkinReward.Skin, true);

			trackReward = playerSkinReward.Skin.id;

		}
		else if (reward is SubscriptionReward)
		{
			SubscriptionReward subscriptionReward = (SubscriptionReward)reward;
			Subscriptions.AddSubscription(subscriptionReward);
			trackReward = subscriptionReward.subscriptionConfig.id;
		}
		else if (reward is StatReward)
		{
			StatReward statReward = reward as StatReward;
			// Set or Add applies only when the stat is not None, followed by MarkDirty.
			if (statReward != null && statReward.stat != StatType.None)
			{
				switch (statReward.awardType)
				{
					case StatAwardType.Set:
						Stats.Set(statReward.stat, statReward.amount);
						break;
					case StatAwardType.Add:
						Stats.Add(statReward.stat, statReward.amount);
						break;
					default:
						break;
				}
				MarkDirty();
			}
			
			trackReward = statReward.stat.ToString();
			amountReward = statReward.amount;
		
		}

		// Analytics are sent only for the profile App currently holds, so rewards applied to any
		// other PlayerProfile instance are not reported.
		if (this == App.Instance.Profile)
		{
			PangolinAnalytics.TrackReward(reward, source, trackReward, amountReward);
		}
	}

	internal void ApplyResources(ResourcesCollection resources, bool addToPurchaseStats, bool autoUpdateUI, bool applyPermanentBuffModifiers)
	{
		foreach (KeyValuePair<ResourceType, int> resource in resources.ResourcesByType)
		{
			ApplyResource(resource.Key, resource.Value, addToPurchaseStats, autoUpdateUI, applyPermanentBuffModifiers);
		}
	}
	
	/// <summary>
	/// Adds the resource, then, when addToPurchaseStats is true, adds the amount passed in to the
	/// matching Bought stat for four currency types; other types are not counted.
	/// </summary>
	internal void ApplyResource(ResourceType type, int amount, bool addToPurchaseStats, bool autoUpdateUI, bool applyPermanentBuffModifiers)
	{
		Resources.Add(type, amount, autoUpdateUI, applyPermanentBuffModifiers);
		
		if (addToPurchaseStats == true)
		{
			switch (type)
			{

			case ResourceType.PremiumCurrency: // Gems
				Stats.Add(StatType.PremiumCurrencyBought, amount);
				break;

			case ResourceType.SoftCurrency1: // Cash
				Stats.Add(StatType.SoftCurrency1Bought, amount);
				break;

			case ResourceType.SoftCurrency2:
				Stats.Add(StatType.SoftCurrency2Bought, amount);
				break;
			
			case ResourceType.EventCurrency1: // Gold Bot
				Stats.Add(StatType.EventCurrency1Bought, amount);
				break;

			}
		}
    }
	
	internal BuyResult BuyShopItem( ShopItemTemplate itemTemplate, OpTypes op, string trafficSource, bool triggeredExternally = false )
	{
		// Upsell items go straight to the Apple Music request and skip the affordability check and
		// spending.
		if (itemTemplate.IsAppleMusicUpsell)
		{
			SAAppleMusic.RequestAppleMusicAuthOrUpsell();
			return BuyResult.AppleMusicRequest;
		}

		if( Resources.CanAfford( itemTemplate.Cost ) == false )
		{
			return BuyResult.Error_CannotAfford;
		}

		// Non-Real calls return Success after the affordability check without spending or
		// awarding.
		if( op == OpTypes.Real )
		{
			// The cost is spent before either branch. A directly attached chest takes precedence
			// over the purchase template, which is used only when Chest is null.
			Resources.Spend(itemTemplate.Cost);

			// is this an in-app-purchase?
			InAppPurchaseChestTemplate iapChestTemplate = App.Instance.Profile.Shop.GetIapChestTemplate(itemTemplate);

			// award direct if not
			if (itemTemplate.Chest != null)
			{
				AwardChest(itemTemplate.Chest, "ShopItem", true, true);
				PangolinAnalytics.TrackIGPurchase(itemTemplate);
			}
			else if (iapChestTemplate != null)
			{
				PangolinIAP.StartPurchase(iapChestTemplate, trafficSource, itemTemplate, triggeredExternally);
			}
		}
		
        return BuyResult.Success;
	}


	internal void ApplyServerRewards( Reward[] rewards )
	{
		// Each server reward is applied quantity times with source "Server" and counted in
		// purchase stats, followed by one MarkDirty for the batch.
		foreach (Reward reward in rewards)
		{
			ApplyReward(reward, "Server", true);
		}
		
        MarkDirty();
    }

    private void SetupCounters()
    {
        SetCounters(counters);
    }

    /// <summary>
    /// Writes into the instance passed in, which hides the field of the same name, so CheckCounters
    /// can fill a fresh object while the live counters stay unchanged.
    /// </summary>
    private void SetCounters(UserCounters counters)
    {
        long SoftCurrency1 = Resources.Get(ResourceType.SoftCurrency1);
        long SoftCurrency2 = Resources.Get(ResourceType.SoftCurrency2);
	    long Max_SoftCurrency2 = Resources.Get(ResourceType.MaxSoftCurrency2);
	    long Level = Resources.Get(ResourceType.Level);
	    long XP = Resources.Get(ResourceType.Xp);
	    long PremiumCurrency = Resources.Get(ResourceType.PremiumCurrency);
	    long PickupCurrency1 = Resources.Get(ResourceType.PickupCurrency1);
	    long EventCurrency1 = Resources.Get(ResourceType.EventCurrency1);
        long HighScore = Stats.Get(StatType.HighScore);
        long League = LeagueTier;
        // ^ binds more loosely than + and -, so accum2 is
        // ((XP*Max_SoftCurrency2)+League)^PremiumCurrency and accum5 is
        // ((PremiumCurrency*HighScore)-League)^SoftCurrency1. The incremental hooks unwrap and
        // rewrap these XORs, so changing a formula means changing every hook that touches its
        // terms.
        counters.accum1 = (SoftCurrency1 * HighScore) - (SoftCurrency2 * Level);
        counters.accum2 = (XP * Max_SoftCurrency2) + League ^ PremiumCurrency;
        counters.accum3 = (HighScore * (Level + SoftCurrency2)) - (SoftCurrency1 * Max_SoftCurrency2);
        counters.accum4 = (XP * League) - (HighScore * Level);
        counters.accum5 = (PremiumCurrency * HighScore) - League ^ SoftCurrency1;
        counters.accum6 = (PickupCurrency1 * League) - (EventCurrency1 * Level);
        counters.accum7 = (EventCurrency1 * (XP + PremiumCurrency)) - SoftCurrency1;

        InitAccum8(counters);
    }

    /// <summary>
    /// Sets accum8 to the high score times 7 XOR a 64-bit value taken from an MD5 hash. On Android
    /// the hash covers each configured Table file read from inside the application package; on
    /// every platform it then covers LocalClide.
    /// </summary>
    private void InitAccum8(UserCounters counters)
    {
        long HighScore = Stats.Get(StatType.HighScore);
        counters.accum8 = HighScore * 7;
        try
        {
            using (MD5 md5 = MD5.Create())
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    foreach (string tableFilename in GameConfigHandler.Instance.Data.GlobalConfig.Table)
                    {
                        string continuityFileURL = "jar:file://" + Application.dataPath + "!/" + tableFilename;
                        try
                        {
                            WWW continuityFilePack = new WWW(continuityFileURL);
                            DateTime timeOutTime = DateTime.Now;
                            // Busy-waits up to about three seconds per file; a file that is
                            // unfinished or empty is left out of the hash.
                            while (!continuityFilePack.isDone && (DateTime.Now < timeOutTime.AddSeconds(3)))
                            {
                            }

                            if (continuityFilePack.isDone && continuityFilePack.bytes != null && continuityFilePack.bytes.Length > 0)
                            {
                                md5.TransformBlock(continuityFilePack.bytes, 0, continuityFilePack.bytes.Length, continuityFilePack.bytes, 0);
                            }
                        }
                        catch (Exception) { }
                    }
                }
                // A null LocalClide makes GetBytes throw, and the outer catch then leaves accum8
                // as the high score times 7 with no hash folded in.
                Byte[] clideBytes = System.Text.Encoding.UTF8.GetBytes(LocalClide);
                md5.TransformFinalBlock(clideBytes, 0, clideBytes.Length);
                Byte[] hash = md5.Hash;
                Byte[] hashSlice = new Byte[8];
                // Takes bytes 4 to 11 of the 16-byte hash and reverses them on big-endian
                // machines, so ToInt64 gives the same value on either byte order.
                Array.Copy(hash, 4, hashSlice, 0, 8);
                if (!BitConverter.IsLittleEndian)
                    Array.Reverse(hashSlice);
                long accum8_C = BitConverter.ToInt64(hashSlice, 0);
                counters.accum8 ^= accum8_C;
            }
        }
        catch (Exception)
        {
        }
    }

    [Conditional("DEVELOPMENT_BUILD")]
    private static void CounterLog(params object[] parameters)
    {
    }
    
    [Conditional("DEVELOPMENT_BUILD")]
    private static void CounterLogCh(string ch, params object[] parameters)
    {
    }

    /// <summary>
    /// Handles only global HighScore updates. Each term containing HighScore gets delta times its
    /// other factor. Example: 100 to 150 with SoftCurrency1 20 adds 1000 to accum1.
    /// </summary>
    private void CounterStatChange(StatUpdate update)
    {
        if (update.TrackingScope == StatScopeType.Global)
        {
            switch (update.StatType)
            {
                case StatType.HighScore:
                {
                    long delta = update.NewAmount - update.OldAmount;
                    int Level = Resources.Get(ResourceType.Level);
                    int SoftCurrency1 = Resources.Get(ResourceType.SoftCurrency1);
                    counters.accum1 += SoftCurrency1 * delta;
                    counters.accum3 += delta * (Level + Resources.Get(ResourceType.SoftCurrency2));
                    counters.accum4 -= delta * Level;
                    // Unwraps the XOR with SoftCurrency1, adds PremiumCurrency times delta, and
                    // rewraps, matching the shape SetCounters gives accum5.
                    counters.accum5 = SoftCurrency1 ^ (counters.accum5 ^ SoftCurrency1) + Resources.Get(ResourceType.PremiumCurrency) * delta;
                    // * binds tighter than ^, so this XORs out old*7 and XORs in new*7, matching
                    // InitAccum8.
                    counters.accum8 = counters.accum8 ^ update.OldAmount * 7 ^ update.NewAmount * 7;
                } break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Each case adds delta times the other factor of every counter term containing that resource,
    /// reading other values as they are now. Because only one value changes per call, the counters
    /// stay equal to what SetCounters would compute.
    /// </summary>
    private void CounterResourceChange(ResourceType type, int newValueIn, int deltaIn)
    {
        long newValue = newValueIn;
        long delta = deltaIn;

        switch (type)
        {
        case ResourceType.SoftCurrency1:
            {
                long HighScore = Stats.Get(StatType.HighScore);
                counters.accum1 += delta * HighScore;
                counters.accum3 -= Resources.Get(ResourceType.MaxSoftCurrency2) * delta;
                // Parsed as accum5 ^ (newValue - delta) ^ newValue, so it swaps the old
                // SoftCurrency1 wrap for the new one. Example: 30 to 50 XORs accum5 with 30 and
                // then 50.
                counters.accum5 = counters.accum5 ^ newValue - delta ^ newValue;
                counters.accum7 -= delta;
            } break;
        case ResourceType.SoftCurrency2:
            {
                counters.accum1 -= delta * Resources.Get(ResourceType.Level);
                counters.accum3 += Stats.Get(StatType.HighScore) * delta;
            } break;
        case ResourceType.MaxSoftCurrency2:
            {
                long PremiumCurrency = Resources.Get(ResourceType.PremiumCurrency);
                // Unwraps accum2's XOR with PremiumCurrency, adds XP times delta, and rewraps it.
                counters.accum2 = (counters.accum2 ^ PremiumCurrency) + Resources.Get(ResourceType.Xp) * delta ^ PremiumCurrency;
                counters.accum3 -= Resources.Get(ResourceType.SoftCurrency1) * delta;
            } break;
        case ResourceType.Level:
            {
                long HighScore = Stats.Get(StatType.HighScore);
                counters.accum1 -= Resources.Get(ResourceType.SoftCurrency2) * delta;
                counters.accum3 += HighScore * delta;
                counters.accum4 -= HighScore * delta;
                counters.accum6 -= Resources.Get(ResourceType.EventCurrency1) * delta;
            } break;
        case ResourceType.Xp:
            {
                long PremiumCurrency = Resources.Get(ResourceType.PremiumCurrency);
                counters.accum2 = PremiumCurrency ^ (counters.accum2 ^ PremiumCurrency) + Resources.Get(ResourceType.MaxSoftCurrency2) * delta;
                counters.accum4 += delta * LeagueTier;
                counters.accum7 += delta * Resources.Get(ResourceType.EventCurrency1);
            } break;
        case ResourceType.PremiumCurrency:
            {
                long SoftCurrency1 = Resources.Get(ResourceType.SoftCurrency1);
                // Swaps the old PremiumCurrency value, newValue minus delta, for the new one in
                // accum2's XOR wrap.
                counters.accum2 = counters.accum2 ^ newValue - delta ^ newValue;
                counters.accum5 = (counters.accum5 ^ SoftCurrency1) + Stats.Get(StatType.HighScore) * delta ^ SoftCurrency1;
                counters.accum7 += delta * Resources.Get(ResourceType.EventCurrency1);
            } break;
        case ResourceType.PickupCurrency1:
            {
                counters.accum6 += delta * LeagueTier;
            } break;
        case ResourceType.EventCurrency1:
            {
                counters.accum6 -= delta * Resources.Get(ResourceType.Level);
                counters.accum7 += delta * (Resources.Get(ResourceType.Xp) + Resources.Get(ResourceType.PremiumCurrency));
            } break;
        default:
            break;
        }
    }

    /// <summary>
    /// Must run after LeagueTier is changed and with current balances; it updates every term
    /// containing League. Example: delta 1 with XP 200 adds 200 to accum4.
    /// </summary>
    private void AddTierDelta(int tierDelta)
    {
        long PremiumCurrency = Resources.Get(ResourceType.PremiumCurrency);
        // Adds the tier delta inside accum2's XOR wrap, matching how League sits in SetCounters.
        counters.accum2 = PremiumCurrency ^ (PremiumCurrency ^ counters.accum2) + tierDelta;
        counters.accum4 += Resources.Get(ResourceType.Xp) * tierDelta;
        long SoftCurrency1 = Resources.Get(ResourceType.SoftCurrency1);
        counters.accum5 = SoftCurrency1 ^ (counters.accum5 ^ SoftCurrency1) - tierDelta;
        counters.accum6 = counters.accum6 + tierDelta * Resources.Get(ResourceType.PickupCurrency1);
    }

    /// <summary>
    /// Calls are kept only when UNITY_EDITOR is defined; it recomputes the live counters from
    /// current values.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    public void ResetCounters()
    {
        SetupCounters();
    }

    /// <summary>
    /// Calls are kept only when DEVELOPMENT_BUILD is defined; it computes counters from current
    /// values into a new object and leaves the live counters as they are.
    /// </summary>
    [Conditional("DEVELOPMENT_BUILD")]
    public void CheckCounters(object type, object subtype = null)
    {
        UserCounters savedCounters = new UserCounters();
        SetCounters(savedCounters);
	}
	
	public bool WouldHaveAnyEffect(Reward[] rewards)
	{
		// True when rewards is non-null and at least one reward is not a SubscriptionReward whose
		// config is already active. An empty array gives false, as does an array holding only one
		// such active subscription.
		bool ret = rewards != null && (rewards.Any(r =>
		{
			bool hasEffect = true;
			SubscriptionReward subReward = r as SubscriptionReward;
			bool isSubRewardActive = (subReward != null) && Subscriptions.IsSubscriptionConfigActive(subReward.subscriptionConfig_id);
			if (isSubRewardActive)
			{
				hasEffect = false;
			}
			return hasEffect;
		}));
		return ret;
	}

    public bool IsReadyToSendToServer()
	{
		// Both a name and a server id are needed; LocalClide alone is not enough.
		return (string.IsNullOrEmpty(Name) == false && string.IsNullOrEmpty(ServerClide) == false);
	}
	
	public Coroutine ProcessReward(RewardEffects rewardEffects, RewardEffects.RewardEffectParameters rewardEffectParameters)
	{
		// The permanent bonus for the resource type and amount is stored on the parameters before
		// RewardEffects.AddResource runs, which returns the coroutine.
		rewardEffectParameters.BonusAmount = Buffs.GetPermanentBonusResourceAmount(rewardEffectParameters.ResourceType, rewardEffectParameters.Amount);
		return rewardEffects.AddResource(rewardEffectParameters);
	}

    public void RecordSyncTime( DateTime time ) {
        LastSyncTime = time;
    }
}
