/*
 * Tracks a player's ad offers. Each video event type has one saved entry holding the offered
 * template id, when its timer ends, a countdown of triggers to refuse and daily pick counts.
 * TriggerVideoEvent is the main path: it expires old offers and checks connection, the daily
 * prompt limit, an already active offer and the type and global cooldowns. It then picks a
 * weighted template from the eligible ones and fires an event. WatchVideo and WatchInterstitial
 * record the offer being watched and pause music, and the ad result callback grants rewards,
 * clears the offer, resumes music and returns to Idle. PopulateFromTO and PopulateToTO move the
 * entries and global cooldown to and from the saved profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.torvinex.pangolin;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.events;
using pangolin.Utility;

using EventEvent = com.torvinex.pangolin.events.AdEventEvent;

public class PlayerAds : IProfileComponent, IDisposable
{
	/// <summary>
	/// Remembers whether music was playing when an ad started, so ResumeMusic only unpauses music
	/// that PauseMusic paused.
	/// </summary>
	private bool MusicActive = false;
	
	public readonly PlayerProfile Profile;
	/// <summary>
	/// Holds one entry per event type. After PopulateFromTO these are the same objects that came
	/// from the saved profile.
	/// </summary>
	public readonly Dictionary<VideoEventType, VideoEntryTO> VideoEventEntries = new Dictionary<VideoEventType, VideoEntryTO>();
	
	public PlayerAds(PlayerProfile profile)
	{
		Profile = profile;
		// The result listener is added only if the app and its ad service exist at construction.
		// Otherwise ad results never reach OnVideoReward for this profile.
		if (App.Instance != null && App.Instance.Ads != null)
			App.Instance.Ads.OnAdResult.AddListener(OnVideoReward);
	}
	
	/// <summary>
	/// Compares event types by value and hashes each to its integer value.
	/// </summary>
	public class VideoEventTypeComparer : IEqualityComparer<VideoEventType>
	{
		public static readonly VideoEventTypeComparer Instance = new VideoEventTypeComparer();
		
		public bool Equals(VideoEventType x, VideoEventType y)
		{
			return (x == y);
		}
		
		public int GetHashCode(VideoEventType obj)
		{
			return (int) obj;
		}
	}
	
	#region VideoState
	
	/// <summary>
	/// Until this time, no non-interstitial event can be triggered. Every activation sets it from
	/// the template's EventCooldown, and it is saved as Unix seconds.
	/// </summary>
	public DateTime GlobalCooldown { get; private set; }
	/// <summary>
	/// Holds AwaitingResult from a Watch call until OnVideoReward runs.
	/// </summary>
	public VideoStates VideoState { get; private set; }
	public VideoEntryTO WatchingEntry { get; private set; }
	public VideoEventTemplate WatchingTemplate { get; private set; }
	
	/// <summary>
	/// Returns the first non-interstitial entry that has a template id and either no timer or an
	/// end time still ahead; dictionary order decides if several qualify. With HasTimer and
	/// UnixEventEndSecs 1000, the entry is active at 999 seconds but not at 1000.
	/// </summary>
	public VideoEntryTO ActiveVideoEntry
	{
		get
		{
			foreach (VideoEventType videoEventType in VideoEventEntries.Keys)
			{
				VideoEntryTO entry = VideoEventEntries[videoEventType];
				if (entry.Event != VideoEventType.Interstitial  && !string.IsNullOrEmpty(entry.ActiveEvent) && (!entry.HasTimer || DateUtils.DateTimeToUnixSecs(DateTime.UtcNow) < entry.UnixEventEndSecs))
					return entry;
			}
			
			return null;
		}
	}
	
	/// <summary>
	/// Looks up the config template for the active entry's id, or returns null when no offer is
	/// active.
	/// </summary>
	public VideoEventTemplate ActiveVideoTemplate
	{
		get
		{
			VideoEntryTO entry = ActiveVideoEntry;
			if (entry != null)
				return GameConfigHandler.Instance.Data.GetVideoEventDatabaseById(entry.ActiveEvent);
			return null;
		}
	}
	
	/// <summary>
	/// Works the same way as ActiveVideoEntry, but matches only the interstitial entry.
	/// </summary>
	public VideoEntryTO ActiveInterstitialEntry
	{
		get
		{
			foreach (VideoEventType videoEventType in VideoEventEntries.Keys)
			{
				VideoEntryTO entry = VideoEventEntries[videoEventType];
				if (entry.Event == VideoEventType.Interstitial && !string.IsNullOrEmpty(entry.ActiveEvent) && (!entry.HasTimer || DateUtils.DateTimeToUnixSecs(DateTime.UtcNow) < entry.UnixEventEndSecs))
					return entry;
			}
			
			return null;
		}
	}
	
	public VideoEventTemplate ActiveInterstitialTemplate
	{
		get
		{
			VideoEntryTO entry = ActiveInterstitialEntry;
			if (entry != null)
				return GameConfigHandler.Instance.Data.GetVideoEventDatabaseById(entry.ActiveEvent);
			return null;
		}
	}
	
	#endregion
	
	#region Event Handlers
	
	/// <summary>
	/// Forces a given template active and checks only that an ad of its kind is loaded. Unlike
	/// TriggerVideoEvent, it does not check prompt limits or cooldowns and does not add to daily or
	/// prompt counts.
	/// </summary>
	public void SetActiveVideoEventTemplate(VideoEventTemplate videoEventTemplate)
	{
		if ((videoEventTemplate.IsInterstitial && !App.Instance.Ads.HasAdAvailable(AdsType.Interstitial)) || (!videoEventTemplate.IsInterstitial && !App.Instance.Ads.HasAdAvailable(AdsType.RewardedVideo)))
			return;
		
		VideoEntryTO entry;
		
		if (!VideoEventEntries.TryGetValue(videoEventTemplate.Event, out entry))
		{
			entry = new VideoEntryTO
			{
				Event = videoEventTemplate.Event,
			};
			VideoEventEntries[videoEventTemplate.Event] = entry;
		}
		
		if (entry != null)
		{
			DateTime utcNow = DateTime.UtcNow;
			
			entry.ActiveEvent = videoEventTemplate.id;
			entry.UnixDayCount = DateUtils.DateTimeToUnixDays(utcNow);
			// Example: now 1000 and EventDuration 300 give an end of 1300. An EventDuration of 0
			// leaves HasTimer false, so the offer stays until reset.
			entry.UnixEventEndSecs = DateUtils.DateTimeToUnixSecs(utcNow) + videoEventTemplate.EventDuration;
			entry.HasTimer = videoEventTemplate.EventDuration > 0;

			GlobalCooldown = utcNow.AddSeconds(videoEventTemplate.EventCooldown);
			
			// Cooldown is a random number of later triggers of this type that will be refused,
			// taken from the configured range. Any type not listed keeps its previous Cooldown.
			switch (videoEventTemplate.Event)
			{
				case VideoEventType.AfterFirstRace:
					{
						MinMax cooldownMinMax = GameConfigHandler.Instance.VideoAdConstants.AfterFirstRaceCooldown;
						entry.Cooldown = UnityEngine.Random.Range(cooldownMinMax.Min, cooldownMinMax.Max);
						break;
					}
				case VideoEventType.OnMainMenu:
					{
						MinMax cooldownMinMax = GameConfigHandler.Instance.VideoAdConstants.OnMainMenuCooldown;
						entry.Cooldown = UnityEngine.Random.Range(cooldownMinMax.Min, cooldownMinMax.Max);
						break;
					}
				case VideoEventType.OnRaceResults:
					{
						MinMax cooldownMinMax = GameConfigHandler.Instance.VideoAdConstants.OnRaceResultsCooldown;
						entry.Cooldown = UnityEngine.Random.Range(cooldownMinMax.Min, cooldownMinMax.Max);
						break;
					}
				case VideoEventType.Interstitial:
					{
						MinMax cooldownMinMax = GameConfigHandler.Instance.VideoAdConstants.OnInterstitialCooldown;
						entry.Cooldown = UnityEngine.Random.Range(cooldownMinMax.Min, cooldownMinMax.Max);
						break;
					}
			}
			
			Profile.MarkDirty();
			
			Profile.EventBus.Fire(new EventEvent { VideoEntry = entry, VideoEvent = videoEventTemplate });
		}
	}
	
	/// <summary>
	/// Runs for every result the ad service reports and uses the entry and template captured by
	/// WatchVideo or WatchInterstitial. Analytics and stats need Finished and a template. The chest
	/// reward also needs an entry and a template reward.
	/// </summary>
	private void OnVideoReward(AdsType type, AdsResult result)
	{
		VideoEntryTO entry = WatchingEntry;
		VideoEventTemplate template = WatchingTemplate;
		
		// track analytics
		if (result == AdsResult.Finished && template != null)
		{
			PangolinAnalytics.TrackAdComplete(type, template.EventDuration <= 0 ? 0 : template.EventDuration, template.Reward == null ? null : template.Reward.id);
			
			switch (type)
			{
				case AdsType.RewardedVideo:
					Profile.Stats.Add(StatType.VideoAdsWatched, 1);
					AppsFlyerUtils.TrackVideoView();
					break;
				case AdsType.Interstitial:
					Profile.Stats.Add(StatType.InterstitialsWatched, 1);
					AppsFlyerUtils.TrackInterstitialView();
					break;
			}
		}
		
		if (result == AdsResult.Finished && entry != null && template != null && template.Reward != null)
		{
			Profile.AwardChest(template.Reward, "Ad", true, true);
		}
		
		// A finished ad consumes the offer. Setting entry to null skips the next block.
		if (result == AdsResult.Finished && entry != null)
		{
			ResetEvent(entry);
			entry = null;
		}
		
		// If the ad did not finish, race-results offers and untimed offers are still cleared.
		// Timed offers of other types stay until their timer ends.
		if (entry != null)
		{
			if (entry.Event == VideoEventType.OnRaceResults || !entry.HasTimer)
				ResetEvent(entry);
		}
		
		// Music and the watch state are restored whatever the result was.
		ResumeMusic();
		
		WatchingEntry = null;
		WatchingTemplate = null;
		
		VideoState = VideoStates.Idle;
	}
	
	/// <summary>
	/// ResetEvent only changes entry fields and never adds or removes keys, so enumerating Keys
	/// here does not alter the dictionary.
	/// </summary>
	public void CheckAllEventDurations()
	{
		foreach (VideoEventType videoEventType in VideoEventEntries.Keys)
			CheckEventDuration(videoEventType);
	}
	
	/// <summary>
	/// Clears a timed active offer once its end time is reached. Unknown types, inactive entries
	/// and untimed entries are left as they are.
	/// </summary>
	public void CheckEventDuration(VideoEventType videoEventType)
	{
		VideoEntryTO entry = null;
		
		if (VideoEventEntries.TryGetValue(videoEventType, out entry))
		{
			if (string.IsNullOrEmpty(entry.ActiveEvent))
				return;
			
			if (!entry.HasTimer)
				return;
			
			DateTime utcNow = DateTime.UtcNow;
			
			int unixNowUtc = DateUtils.DateTimeToUnixSecs(utcNow);
			int unixEventEndSecs = entry.UnixEventEndSecs;
			
			// The end second itself counts as expired: with an end of 1300, the offer is cleared
			// at 1300.
			if (unixNowUtc >= unixEventEndSecs)
				ResetEvent(entry);
		}
	}
	
	/// <summary>
	/// Clears only the first active non-interstitial offer, not any interstitial.
	/// </summary>
	public void ResetActiveEvent()
	{
		VideoEntryTO videoEventEntry = ActiveVideoEntry;
		
		if (videoEventEntry != null)
			ResetEvent(videoEventEntry);
	}
	
	/// <summary>
	/// Clears the offer and its timer but keeps Cooldown, UnixDayCount and daily counts.
	/// </summary>
	private void ResetEvent(VideoEntryTO entry)
	{
		entry.ActiveEvent = null;
		entry.UnixEventEndSecs = 0;
		entry.HasTimer = false;
		
		Profile.MarkDirty();
	}
	
	/// <summary>
	/// Returns false with no change if no rewarded ad is loaded. The captured entry and template
	/// may be null, in which case OnVideoReward gives no chest.
	/// </summary>
	public bool WatchVideo()
	{
		if (!App.Instance.Ads.HasAdAvailable(AdsType.RewardedVideo))
			return false;
		
		VideoState = VideoStates.AwaitingResult;
		WatchingEntry = ActiveVideoEntry;
		WatchingTemplate = ActiveVideoTemplate;
		
		PauseMusic();
		
		App.Instance.Ads.PlayAd(AdsType.RewardedVideo);
		return true;
	}
	
	/// <summary>
	/// Shows the sponsor dialog on the transition layer. The interstitial plays only when the
	/// dialog's sequence completes, and the dialog is then destroyed. sponsorDialog is null
	/// whenever the method returns false.
	/// </summary>
	public bool WatchInterstitial(out UIAnimSequence sponsorDialog)
	{
		sponsorDialog = null;
		
		if (!App.Instance.Ads.HasAdAvailable(AdsType.Interstitial))
			return false;
		
		VideoState = VideoStates.AwaitingResult;
		WatchingEntry = ActiveInterstitialEntry;
		WatchingTemplate = ActiveInterstitialTemplate;
		
		PauseMusic();
		
		UIAnimSequence uiAnim = sponsorDialog = App.Instance.RootUI.AddPrefabToLayer<UIAnimSequence>(ResourceCache.Load<UIAnimSequence>("UIPrefabs/SponsorDialog"), App.Instance.RootUI.TransitionLayer);
		
		if (uiAnim != null)
		{
			uiAnim.Events.OnSequenceComplete.AddListener(() =>
			{
				App.Instance.Ads.PlayAd(AdsType.Interstitial);
				UnityEngine.GameObject.DestroyObject(uiAnim.gameObject);
			});
		}
		
		return true;
	}
	
	private void PauseMusic()
	{
		MusicActive = App.Instance.Sound.MusicState == Sound.MusicStates.Play;
		
		if (MusicActive)
			App.Instance.Sound.SetMusicPaused(true);
	}
	
	private void ResumeMusic()
	{
		if (MusicActive)
			App.Instance.Sound.SetMusicPaused(false);
	}
	
	#endregion
	
	#region Enums
	
	public enum VideoStates
	{
		Idle,
		AwaitingResult,
	}
	
	public enum TriggerVideoEventResult
	{
		Success,
		ERROR_MaxVideosWatched,
		ERROR_EventOnCooldown,
		ERROR_NoAvailableEvents,
		ERROR_OnGlobalCooldown,
		ERROR_NullEvent,
		ERROR_NullEntry,
		ERROR_Offline,
		ERROR_EventAlreadyActive,
	}
	
	#endregion
	
	#region VideoGameplay
	
	/// <summary>
	/// Checks run in order: expiry first, so a lapsed offer does not count as already active.
	/// Interstitials skip the prompt limit, the active-offer check and the global cooldown.
	/// </summary>
	public TriggerVideoEventResult TriggerVideoEvent(VideoEventType videoEventType)
	{
		CheckAllEventDurations();
		
		if (App.Instance.Network.State != NetworkManager.NetworkState.Connected)
			return TriggerVideoEventResult.ERROR_Offline;
		
		// Uses greater-or-equal, so with MaxPrompts = 3 no fourth prompt is allowed on the same
		// day.
		if (videoEventType != VideoEventType.Interstitial && Profile.Stats.Get(StatType.VideoPromptsSeen, StatScopeType.Day) >= GameConfigHandler.Instance.VideoAdConstants.MaxPrompts)
			return TriggerVideoEventResult.ERROR_MaxVideosWatched;
		
		if (videoEventType != VideoEventType.Interstitial && ActiveVideoEntry != null)
			return TriggerVideoEventResult.ERROR_EventAlreadyActive;
		
		DateTime utcNow = DateTime.UtcNow;
		
		VideoEntryTO entry = null;
		
		// validate entry cooldown and track daily count
		if (VideoEventEntries.TryGetValue(videoEventType, out entry))
		{
			// With Cooldown 2, the first two triggers return ERROR_EventOnCooldown, leaving 1 and
			// then 0, and the third goes on. An offline result returns earlier, so it does not
			// decrement.
			if (entry.Cooldown > 0)
			{
				entry.Cooldown--;
				Profile.MarkDirty();
				return TriggerVideoEventResult.ERROR_EventOnCooldown;
			}

			// reset daily count if needed
			int todayDays = DateUtils.DateTimeToUnixDays(utcNow);
			// On a new day, the template counts and the current offer are cleared. This is reached
			// only after Cooldown is 0, so an entry still on cooldown keeps the old day's counts.
			if (todayDays > entry.UnixDayCount)
			{
				entry.UnixDayCount = todayDays;
				entry.ClearEventCount();

				ResetEvent(entry);
			}
		}
		
		if (videoEventType != VideoEventType.Interstitial && utcNow < GlobalCooldown)
			return TriggerVideoEventResult.ERROR_OnGlobalCooldown;
		
		// A template qualifies if its type matches, it is under its daily count, its feature flag
		// (if any) passes, all of its conditions pass and an ad of its kind is loaded.
		VideoEventTemplate[] availableVideoEvents = GameConfigHandler.Instance.Data.VideoEventDatabase;
		List<VideoEventTemplate> selection = new List<VideoEventTemplate>(availableVideoEvents.Length);
		
		foreach (VideoEventTemplate videoEvent in availableVideoEvents)
		{
			if (videoEvent.Event != videoEventType)
				continue;
			
			// A template can be picked DailyCount times a day before it is excluded. A DailyCount
			// of 0 or less means no limit.
			if (entry != null && videoEvent.DailyCount > 0 && entry.GetEventCount(videoEvent) >= videoEvent.DailyCount)
				continue;

			if (videoEvent.Feature != null && !FeatureFlags.CheckFlag(videoEvent.Feature))
				continue;
			
			if (!Profile.Stats.CheckConditions(videoEvent.Conditions, PlayerStats.TestTypes.And))
				continue;
			
			if (videoEvent.IsInterstitial && !App.Instance.Ads.HasAdAvailable(AdsType.Interstitial))
				continue;
			
			if (!videoEvent.IsInterstitial && !App.Instance.Ads.HasAdAvailable(AdsType.RewardedVideo))
				continue;
			
			selection.Add(videoEvent);
		}
		
		if (selection.Count == 0)
			return TriggerVideoEventResult.ERROR_NoAvailableEvents;

		// SelectWeighted receives the candidate count, each candidate's Weighting and an
		// index-to-template accessor. A null result is reported as ERROR_NullEvent.
		VideoEventTemplate targetVideoEvent = GameSessionModel.SelectWeighted<VideoEventTemplate>(selection.Count, s => selection[s].Weighting, s => selection[s]);
		
		if (targetVideoEvent == null)
			return TriggerVideoEventResult.ERROR_NullEvent;
		
		// The entry is created only when this type first gets an offer.
		if (entry == null)
		{
			entry = new VideoEntryTO
			{
				Event = videoEventType,
			};
			VideoEventEntries[videoEventType] = entry;
		}
		
		// This count is what the DailyCount filter reads on later triggers.
		entry.IncrementEventCount(targetVideoEvent);
		entry.ActiveEvent = targetVideoEvent.id;
		entry.UnixDayCount = DateUtils.DateTimeToUnixDays(utcNow);
		entry.UnixEventEndSecs = DateUtils.DateTimeToUnixSecs(utcNow) + targetVideoEvent.EventDuration;
		entry.HasTimer = targetVideoEvent.EventDuration > 0;
		
		GlobalCooldown = utcNow.AddSeconds(targetVideoEvent.EventCooldown);
		
		switch (videoEventType)
		{
			case VideoEventType.AfterFirstRace:
				{
					MinMax cooldownMinMax = GameConfigHandler.Instance.VideoAdConstants.AfterFirstRaceCooldown;
					entry.Cooldown = UnityEngine.Random.Range(cooldownMinMax.Min, cooldownMinMax.Max);
					break;
				}
			case VideoEventType.OnMainMenu:
				{
					MinMax cooldownMinMax = GameConfigHandler.Instance.VideoAdConstants.OnMainMenuCooldown;
					entry.Cooldown = UnityEngine.Random.Range(cooldownMinMax.Min, cooldownMinMax.Max);
					break;
				}
			case VideoEventType.OnRaceResults:
				{
					MinMax cooldownMinMax = GameConfigHandler.Instance.VideoAdConstants.OnRaceResultsCooldown;
					entry.Cooldown = UnityEngine.Random.Range(cooldownMinMax.Min, cooldownMinMax.Max);
					break;
				}
			case VideoEventType.Interstitial:
				{
					MinMax cooldownMinMax = GameConfigHandler.Instance.VideoAdConstants.OnInterstitialCooldown;
					entry.Cooldown = UnityEngine.Random.Range(cooldownMinMax.Min, cooldownMinMax.Max);
					break;
				}
		}

		// Only non-interstitial offers count toward the daily MaxPrompts check above.
		if (videoEventType != VideoEventType.Interstitial)
			Profile.Stats.Add(StatType.VideoPromptsSeen, 1);
		
		// Durations of zero or less are reported as 0, and the reward id is null when there is no
		// reward.
		PangolinAnalytics.TrackAdOffer(targetVideoEvent.IsInterstitial ? AdsType.Interstitial : AdsType.RewardedVideo, targetVideoEvent.EventDuration <= 0 ? 0 : targetVideoEvent.EventDuration, targetVideoEvent.Reward == null ? null : targetVideoEvent.Reward.id);
		
		Profile.MarkDirty();
		
		Profile.EventBus.Fire(new EventEvent { VideoEntry = entry, VideoEvent = targetVideoEvent });
		
		return TriggerVideoEventResult.Success;
	}
	
	#endregion
	
	#region Serializable
	
	/// <summary>
	/// Replaces all entries. If two saved entries share an Event, the later one wins. The cooldown
	/// is read back from Unix seconds.
	/// </summary>
	public void PopulateFromTO(UserProfileTO profile)
	{
		VideoEventEntries.Clear();
		
		foreach (VideoEntryTO entryTO in profile.VideoEvents)
			VideoEventEntries[entryTO.Event] = entryTO;
		
		GlobalCooldown = DateUtils.UnixSecondsToDateTime(profile.VideoAdsCooldown);
	}
	
	/// <summary>
	/// The array follows dictionary enumeration order, and the global cooldown is saved as Unix
	/// seconds.
	/// </summary>
	public void PopulateToTO(UserProfileTO profile)
	{
		VideoEntryTO[] videoEventTOs = new VideoEntryTO[VideoEventEntries.Count];
		int index = 0;
		
		foreach (KeyValuePair<VideoEventType, VideoEntryTO> entry in VideoEventEntries)
			videoEventTOs[index++] = entry.Value;
		
		profile.VideoEvents = videoEventTOs;
		profile.VideoAdsCooldown = DateUtils.DateTimeToUnixSecs(GlobalCooldown);
	}
	
	#endregion
	
	#region Disposable
	
	public void Dispose()
	{
	}
	
	#endregion
}
