using UnityEngine;
using System;
using System.Collections.Generic;

using torvinex.analytics;
using torvinex.utils;
using torvinex.logger;

using com.torvinex.pangolin.events;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

public class PlayerMissions : IProfileComponent, IDisposable
{
	public const string LogCH = "Missions";

	public class MissionEntry
	{
		public MissionEntryTO Entry;
		public MissionTemplate Template;

		public MissionEntry(MissionEntryTO entry)
		{
			this.Entry = entry;
			this.Template = GameConfigHandler.Instance.Data.GetMissionDatabaseById(entry.Mission);
		}

		public MissionEntry(MissionEntryTO entry, MissionTemplate template)
		{
			this.Entry = entry;
			this.Template = template;
		}

		// not guaranteed to be stored on client.  will return local file value and cache it if it doesn't exist
		StatScopeType? _scope;
		public StatScopeType Scope
		{
			get
			{
				if(!_scope.HasValue)
				{
					_scope = Template.Scope;
				}
				
				return _scope.Value;
			}
		}
	}
	
	public readonly List<MissionEntry> ActiveMissions = new List<MissionEntry>();
	/// <summary>
	/// One list reused by AllActiveMissions to avoid allocating; callers must not keep it past the
	/// next call.
	/// </summary>
	readonly List<MissionEntry> allActiveMissionsCache = new List<MissionEntry>();
	public readonly List<string> CompletedMissions = new List<string>();
	public readonly PlayerProfile Profile;

	JobCharger JobCharger;
	
	public PlayerMissions(PlayerProfile profile)
	{
		this.Profile = profile;
		Profile.EventBus.AddListener<StatUpdate>(OnStatUpdated);
		Profile.Stats.ScopeAdded.AddListener(OnScopeChanged);
		Profile.Stats.ScopeRemoved.AddListener(OnScopeChanged);
		
	    // create a job jobCharger
		JobCharger = new JobCharger();
	}

	public MissionEntry GetActiveEventMission()
	{
		if (Profile == null || Profile.Events == null)
		{
			return null;
		}
		
		return Profile.Events.ActiveMission;
	}

	public List<MissionEntry> AllActiveMissions()
	{
		// The returned list is cleared and rebuilt on every call, so don't hold it across calls.
		GetAllActiveMissions(allActiveMissionsCache);
		return allActiveMissionsCache;
	}

	void GetAllActiveMissions(List<MissionEntry> activeMissionsCache)
	{
		activeMissionsCache.Clear();
		for(int i = 0; i < this.ActiveMissions.Count; i++)
		{
			MissionEntry mission = this.ActiveMissions[i];
			if (!mission.Entry.Active)
				continue;
			
			activeMissionsCache.Add (mission);
		}
		
		MissionEntry eventMission = this.GetActiveEventMission();
		if (eventMission != null)
		{
			activeMissionsCache.Add (eventMission);
		}
	}
	
	public MissionEntry GetActiveMission(string activeMissionId)
	{
		for(int i = 0; i < this.ActiveMissions.Count; i++)
		{
			MissionEntry mission = this.ActiveMissions[i];
			if(mission != null)
			{
				if(mission.Entry != null && mission.Entry.Active)
				{
					if(mission.Template != null && mission.Template.id != null && mission.Template.id.Equals(activeMissionId, StringComparison.OrdinalIgnoreCase))
					{
						return mission;
					}
				}
			}
		}
		return null;
	}
	
	public int ActiveMissionCount
	{
		get { return Mathf.Min(ActiveMissions.Count, GameConfigHandler.Instance.Data.GlobalConfig.ActiveMissionCount); }
	}
	
	public MissionRankTemplate MissionRank { get; private set; }

	public TimeSpan RemainingCooldown { get; private set; }
	
	internal bool IsStatTracked(StatType stat)
	{
		foreach(MissionEntry missionEntry in AllActiveMissions())
		{
			if((!missionEntry.Entry.Complete) && (missionEntry.Template.Stat == stat))
			{
				return true;
			}
		}
		return false;
	}
	
	public void Dispose()
	{
		Profile.EventBus.RemoveListener<StatUpdate>(OnStatUpdated);
		Profile.Stats.ScopeAdded.RemoveListener(OnScopeChanged);
		Profile.Stats.ScopeRemoved.RemoveListener(OnScopeChanged);
	}

	public enum CompleteMissionRankResult
	{
		Success,
		Error_NoActiveRank,
		Error_CantAfford
	}
	
	public enum CompleteMissionResult
	{
		Success,
		Error_ConditionsNotComplete,
		Error_InvalidTemplate,
		Error_MissionAlreadyComplete,
		Error_InvalidTO
	}
	
	public enum ResolveMissionResult
	{
		Success,
		Error_MissionNotComplete,
		Error_InvalidTO,
		Error_InvalidTemplate,
		Error_MissionAlreadyResolved
	}

	public void ResolveMissions(
		ref List<MissionEntry> resolvedMissions, 
		MissionCategoryType resolveCategory, 
		bool refillResolved, 
		OpTypes op = OpTypes.Real)
	{
		var removeCount = 0;
		// Only the first ActiveMissionCount entries are looked at; any extra entries past the
		// configured limit are skipped.
		for(int i = 0; i < this.ActiveMissionCount; i++)
		{
			var category = this.ActiveMissions[i].Template.MissionCategory;
			if(category == resolveCategory 
				&& this.ResolveMission(this.ActiveMissions[i], op) == ResolveMissionResult.Success)
			{
				resolvedMissions.Add(this.ActiveMissions[i]);
				removeCount++;
			}	
		}
		
		// need to refill category, otherwise it'll remove itself and give the player less than allocated number of missions
		if (removeCount > 0 && refillResolved)
		{
			RefreshDailyMissions(true, true, removeCount, resolveCategory);
		}
	}
	
	void OnScopeChanged(StatScopeType scope)
	{
		// Missions with no scope are not reset when a scope changes.
		if(scope == StatScopeType.Not_Available)
			return;

		foreach(MissionEntry missionEntry in AllActiveMissions())
		{
			if(missionEntry.Scope == scope)
			{
				// Progress restarts from zero on the new scope, and listeners are told so the UI
				// can update.
				missionEntry.Entry.Start = 0;
				missionEntry.Entry.Current = 0;
		
				Profile.EventBus.Fire(new MissionUpdated
				{
					mission = missionEntry
				});
			}
		}
	}
	
	void OnStatUpdated(StatUpdate statUpdate)
	{
		for (int i = 0; i < this.ActiveMissions.Count; i++)
		{
			var mission = this.ActiveMissions[i];
			if (!mission.Entry.Active)
				continue;

			HandleStatUpdateForMission(statUpdate, mission);
		}
		
		MissionEntry eventMission = GetActiveEventMission();
		if (eventMission != null)
		{
			HandleStatUpdateForMission(statUpdate, eventMission);
		}
	}

	void HandleStatUpdateForMission(StatUpdate statUpdate, MissionEntry mission)
	{
		if(mission == null) 
		{
			return;
		}
		
		if(mission.Entry.Complete)
		{
			return;
		}
		
		if(mission.Template.Stat != statUpdate.StatType)
		{
			return;
		}
		
		if(mission.Scope != statUpdate.TrackingScope)
		{
			return;
		}
		
		if(mission.Template.Tags != null)
		{
			bool tagsActive = true;
			for(int j = 0; j < mission.Template.Tags.Length; j++)
			{
				var tagType = mission.Template.Tags[j];
				// Any is a wildcard (never stored as a tag), so like Not_Available it asks for no tag.
				if(tagType != MissionTagType.Not_Available && tagType != MissionTagType.Any
					&& !Profile.Stats.IsTagActive(tagType))
				{
					tagsActive = false;
					break;
				}
			}

			if(!tagsActive)
			{
				return;
			}
		}
		
		var deltaStat = statUpdate.NewAmount - statUpdate.OldAmount;
		// A shrinking stat can lower progress, but never below the starting value.
		mission.Entry.Current = Math.Max(mission.Entry.Current + deltaStat, mission.Entry.Start);
		
		Profile.EventBus.Fire(new MissionUpdated
		{
			mission = mission
		});
		
		// Completion is tried after every counted update; once done, the mission ignores later
		// updates.
		CompleteMission(mission);
		
	}

	CompleteMissionRankResult CompleteMissionRank(OpTypes op = OpTypes.Real)
	{
		if(MissionRank == null)
		{
			return CompleteMissionRankResult.Error_NoActiveRank;
		}

		// Stars spent on a rank must all be owned first; a failed check leaves the rank as it is.
		if(!Profile.Resources.CanAfford(ResourceType.MissionStars, MissionRank.starCount))
		{
			return CompleteMissionRankResult.Error_CantAfford;
		}
		
		if(op == OpTypes.Real)
		{
			Profile.Resources.Spend(ResourceType.MissionStars, MissionRank.starCount);

			foreach(var reward in MissionRank.Rewards)
			{
				Profile.Resources.Add(reward);
			}

			Profile.EventBus.Fire(new MissionRankComplete {
				missionRank = MissionRank
			});

			// The next rank replaces the current one before its start event fires, so listeners
			// see the new rank.
			MissionRank = GameConfigHandler.Instance.GetNextMissionRank(MissionRank);

			Profile.EventBus.Fire(new MissionRankStarted {
				missionRank = MissionRank
			});
		}
		
		return CompleteMissionRankResult.Success;
	}
	
	string GetActiveLiveEventId()
	{
		string activeLiveEventId = null;
		if (Profile != null && Profile.Events != null && Profile.Events.ActiveEvent != null)
		{
			activeLiveEventId = Profile.Events.ActiveEvent.ActiveEvent;
		}
		return activeLiveEventId;
	}

	public CompleteMissionResult CompleteMission(MissionEntry entry, OpTypes op = OpTypes.Real)
	{
		MissionEntryTO t = entry.Entry;
		if(t == null)
		{
			return CompleteMissionResult.Error_InvalidTO;
		}
		
		if(t.Complete)
		{
			return CompleteMissionResult.Error_MissionAlreadyComplete;			
		}
	
		MissionTemplate template = entry.Template;
		if(template == null)
		{
			return CompleteMissionResult.Error_InvalidTemplate;
		}
		
		// A completed mission has moved at least Amount past Start, e.g. Start 10 and Amount 5
		// needs Current of 15.
		if(!CheckMissionComplete(entry))
		{
			return CompleteMissionResult.Error_ConditionsNotComplete;
		}
		
		if(op == OpTypes.Real)
		{
			t.Complete = true;
			Profile.EventBus.Fire(new MissionComplete() {
				mission = entry
			});
			Profile.Stats.Add(StatType.MissionsCompleted, 1);
			RefreshPendingResolveMissionCount();
			Profile.MarkDirty();

			var liveEventId = GetActiveLiveEventId();
			PangolinAnalytics.TrackMissionComplete(entry.Template.id, liveEventId);
		}
		
		return CompleteMissionResult.Success;
	}
	
	public ResolveMissionResult ResolveMission(MissionEntry entry, OpTypes op = OpTypes.Real)
	{
		MissionEntryTO t = entry.Entry;
		if(t == null)
		{
			return ResolveMissionResult.Error_InvalidTO;			
		}
		
		if(!t.Complete)
		{
			return ResolveMissionResult.Error_MissionNotComplete;			
		}
		
		if(t.Resolved)
		{
			return ResolveMissionResult.Error_MissionAlreadyResolved;			
		}
		
		MissionTemplate template = entry.Template;
		if(template == null)
		{
			return ResolveMissionResult.Error_InvalidTemplate;
		}
		
		if(op == OpTypes.Real)
		{	
			t.Resolved = true;

			// Event missions are never written to CompletedMissions, even when CompleteOnce is
			// set.
			if(template.MissionCategory != MissionCategoryType.Event && template.CompleteOnce)
			{
				if(!CompletedMissions.Contains(template.id))
				{
					CompletedMissions.Add(template.id);
				}
			}
		
			// Reward popups show only for daily and tutorial missions.
			bool fromRefresh = (template.MissionCategory == MissionCategoryType.Daily)
				|| (template.MissionCategory == MissionCategoryType.Tutorial);

			foreach(var reward in template.Rewards)
			{
				Profile.Resources.Add(reward, template.RewardsScaleWithLevel, fromRefresh, true);		

				// report rewards earned to analytics
				PangolinAnalytics.TrackReward(null, "Mission", reward.type.ToString (), reward.amount);
			}

			if(template.ChestReward != null && Profile.RewardCounter.CanConsumeChest(template.ChestReward))
			{
				Profile.AwardChest(template.ChestReward, template.id, false, true);
			}

			Profile.Stats.Add(StatType.MissionsRewarded, 1);

			Profile.EventBus.Fire(new MissionResolved() {
				mission = entry
			});
		
			// Stars go in one at a time with a rank check after each, so a mission worth more
			// stars than a rank needs can pass several ranks.
			for(int starsAdded = 0; starsAdded < template.NumStars; starsAdded++)
			{
				Profile.Resources.Add(ResourceType.MissionStars, 1);
				CompleteMissionRank();
			}

			RefreshPendingResolveMissionCount();
			Profile.MarkDirty();

			var liveEventId = GetActiveLiveEventId();
			PangolinAnalytics.TrackMissionClaimed(entry.Template.id, liveEventId);
		}

		return ResolveMissionResult.Success;
	}

	void RefreshPendingResolveMissionCount()
	{
		var count = 0;
		for(int j = 0; j < ActiveMissions.Count; j++)
		{
			if(ActiveMissions[j] != null
				&& ActiveMissions[j].Entry.Complete 
				&& !ActiveMissions[j].Entry.Resolved)
			{
				count++;
			}
		}
		Profile.Stats.Set(StatType.MissionsPendingResolution, count);
	}

	public bool CheckMissionComplete(MissionEntry mission)
	{
		return (mission.Entry.Current >= mission.Entry.Start + mission.Template.Amount);
	}

	// add flags for auto complete, auto remove
	public void RefreshDailyMissions(
		bool autoComplete = true, 
		bool removeResolved=true, 
		int restockMissions=0,
		MissionCategoryType restockCategory = MissionCategoryType.Daily
		)
	{
		// complete missions, if finished
		if (autoComplete)
		{
			for(int i = 0; i < ActiveMissionCount; i++)
			{
				CompleteMission(ActiveMissions[i]);
			}
		}
		
		// remove resolved missions
		if(removeResolved)
		{
			// Resolved entries are removed here, before activation, so the slot indexes below
			// refer to the list after removal.
			int removedCount = this.ActiveMissions.RemoveAll(s=>s.Entry.Resolved);				
			if (removedCount > 0)
			{
				this.Profile.MarkDirty();
			}
		}
		
		// activate missions
		for(int i = 0; i < this.ActiveMissionCount; i++)
		{
			if((!ActiveMissions[i].Entry.Active))
			{	
				var entry = ActiveMissions[i].Entry;
				var template = ActiveMissions[i].Template;
				// Scoped stats begin at 0; global stats begin at the current global value, so
				// earlier progress doesn't count.
				entry.Start = (template.Scope != StatScopeType.Not_Available)? 0:Profile.Stats.Get(template.Stat, StatScopeType.Global);
				entry.Current = entry.Start;
				entry.Active = true;

				Profile.MarkDirty();
			}
		}
		
		// generate missions
		if (restockMissions > 0)
		{
			var level = Profile.Resources.Level;
			// Candidates match the category and level range and leave out CompleteOnce missions
			// already done.
			var missions = ArrayUtils.FindAll(GameConfigHandler.Instance.Data.MissionDatabase, s=>s.MissionCategory == restockCategory 
				&& level >= s.MinLevel && level <= s.MaxLevel
				&& (!s.CompleteOnce || !CompletedMissions.Contains(s.id)));
			
			while(this.ActiveMissionCount < GameConfigHandler.Instance.Data.GlobalConfig.ActiveMissionCount && restockMissions > 0)
			{
				var missionTemplate = GameSessionModel.SelectWeighted<MissionTemplate>(
					missions.Length,
					i=>missions[i].Weighting,
					i=>missions[i],
					t=>this.ActiveMissions.Find(s=>s.Template.id == t.id) == null
				);
				
				// Ends early once no weighted candidate is left, even if slots are still empty.
				if(missionTemplate == null)
				{
					break;
				}
				
				var newEntry = new MissionEntryTO();
				newEntry.Mission = missionTemplate.id;
				newEntry.Start = (missionTemplate.Scope != StatScopeType.Not_Available)? 0:Profile.Stats.Get(missionTemplate.Stat, StatScopeType.Global);	
				newEntry.Current = newEntry.Start;
				// Entries added beyond the configured count are stored as inactive.
				newEntry.Active = (ActiveMissions.Count < GameConfigHandler.Instance.Data.GlobalConfig.ActiveMissionCount);
				newEntry.IsNew = true;

				ActiveMissions.Add(new MissionEntry(newEntry));
				Profile.MarkDirty();

				var liveEventId = GetActiveLiveEventId();
				PangolinAnalytics.TrackMissionStart(missionTemplate.id, liveEventId);
				
				restockMissions--;
			}
		}

		// restart the jobCharger if we got all of the missions for the first time
		if(ActiveMissionCount == GameConfigHandler.Instance.Data.GlobalConfig.ActiveMissionCount)
		{
			JobCharger.Reset();
		}
	}

	public void PopulateFromTO(UserProfileTO profile)
	{
		MissionRank = GameConfigHandler.Instance.Data.GetMissionRankDatabaseById(profile.MissionRank);
		
		ActiveMissions.Clear();
		ArrayUtils.ForEach(profile.Missions, s=>
		{
			ActiveMissions.Add(new MissionEntry(s));
		});
		
		CompletedMissions.Clear();
		CompletedMissions.AddRange(profile.CompletedMissions);

		JobCharger.Set(profile.JobChargeTsMs, profile.JobChargeProgress);
		float chargeProgress = GetCurrentJobChargeProgress();
		// A negative progress value means nothing is charging, so the charger is reset.
		if (chargeProgress < 0)
		{
			// if no job charge time, then we're not charging
			JobCharger.Reset();
		}
	}
	
	public void PopulateToTO(UserProfileTO profile)
	{
		profile.MissionRank = MissionRank.id;
		profile.Missions = ActiveMissions.ConvertAll(s=>s.Entry).ToArray();
		profile.CompletedMissions = CompletedMissions.ToArray();
		profile.JobChargeTsMs = DateUtils.DateTimeToUnixMs(JobCharger.JobChargeTime);
		profile.JobChargeProgress = JobCharger.JobChargeProgress;
	}
	
	public bool AreThereJobsToRecharge()
	{
		return ActiveMissionCount < GameConfigHandler.Instance.GlobalConfig.ActiveMissionCount;
	}

	public float GetCurrentJobChargeProgress()
	{
		// should have a job jobCharger, even if not using it yet
		DateTime currentTime = ServerTime.Instance.GetCurrentTime();
		float rateMultiplier = Profile.Buffs.GetJobRechargeRateMultiplier(currentTime);

		return JobCharger.GetJobChargeProgress(currentTime, rateMultiplier);
	}
	
	public void CheckForJobRefresh()
	{
		if(AreThereJobsToRecharge()) 
		{
			DateTime currentTime = ServerTime.Instance.GetCurrentTime();
			
			// avoid looping forever
			int buffEventLimit = 5000;
			
			// check every buff transition until we hit the current time
			while(buffEventLimit-- > 0)
			{
				// get next event (after the last event, or now if no buff transitions)
				DateTime nextEvent = Profile.Buffs.GetNextBuffEvent(JobCharger.JobChargeTime);

				// not finished with all buff events - first advance to next buff, then see if we're done
				if (currentTime <= nextEvent)
				{
					break; // charging and processing final buff transition - we're done for now.
				}

				// advance the jobCharger to the buff event
				AdvanceJobChargeTime(nextEvent);
			}

			// get the current recharge progress
			var jobCharge = GetCurrentJobChargeProgress();
			// At most one charge is used per call, so a large backlog fills one slot per call.
			if (jobCharge >= 1.0f)
			{
				// advance to current time (since we're charged only in the last bit before)
				AdvanceJobChargeTime(currentTime);
				
				// charge slot has progressed to 100%..
				JobCharger.ConsumeOneCharge();
				
				// generate mission and fire event
				RefreshDailyMissions(restockMissions:1);
				Profile.EventBus.Fire(new MissionRefreshFinished());
				Profile.MarkDirty();
			}
		}
	}

	// this updates the jobCharger to the specified targetTime.  any unprocessed buff events that occur before
	// the targetTime will be processed, and the jobCharger advanced appropriately (for the duration of that period
	// , and then up to the specified time).
	void AdvanceJobChargeTime(DateTime targetTime)
	{
		// update the jobCharger to the current time
		float rateMultiplier = Profile.Buffs.GetJobRechargeRateMultiplier(this.JobCharger.JobChargeTime);
		this.JobCharger.AdvanceJobChargeTime(targetTime, rateMultiplier);
	}
	
	internal TimeSpan GetTimeUntilNextJob()
	{
		// With 0.25 progress and 600 recharge seconds, this gives 450 seconds.
		return TimeSpan.FromSeconds((1.0f - GetCurrentJobChargeProgress()) * GameConfigHandler.Instance.Data.GlobalConfig.JobRechargeSeconds);
	}

	public DateTime CalculateTimeJobsRecharged()
	{
		// Number of empty slots still waiting for a charge.
		int numJobsToCalculate = GameConfigHandler.Instance.Data.GlobalConfig.ActiveMissionCount - this.ActiveMissionCount;

		// start from "now".
		DateTime calculatedTime = ServerTime.Instance.GetCurrentTime();

		// cache the jobCharger information
		JobCharger calcJobCharger = new JobCharger(this.JobCharger);
		int secondsPerJob = GameConfigHandler.Instance.Data.GlobalConfig.JobRechargeSeconds;
		
		// just in case we get stuck in a forever loop - but only go through a max of 5000 buffs, we should 
		int buffEventLimit = 5000;
		
		// finish all jobs (ignore sanity if forever is 5 billion years, because loop will end 
		// early if you hit 5,000 buff events)
		while(numJobsToCalculate > 0 && buffEventLimit-- > 0)
		{
			// get the next buff or 'record' event
			DateTime nextEvent = Profile.Buffs.GetNextBuffEvent(calculatedTime);
		
			// get the buff multiplier at beginning of timespan.  if it changes at end of time period,
			// we'll recalculate the proper timespan
			float jobChargeRateMultipler = Profile.Buffs.GetJobRechargeRateMultiplier(calculatedTime);
			
			// see how long it'd take to charge at this rate.  as the jobCharger becomes faster, it doesn't get slower...
			DateTime timeForJobCharge = calculatedTime.AddSeconds(((1.0f - calcJobCharger.JobChargeProgress)*secondsPerJob) / jobChargeRateMultipler);
			
			// if the time for job charge comes before the next buff transition, use that.  otherwise, use the next 
			// buff transition (will have to recalculate the new time)			
			calculatedTime = (timeForJobCharge < nextEvent) 
				? timeForJobCharge 
				: nextEvent;
			
			// charge the jobCharger up to the new time
			calcJobCharger.AdvanceJobChargeTime(calculatedTime, jobChargeRateMultipler);
			
			// we may have exceeded 100% due to the time advancement - gotta pop those off
			while(calcJobCharger.JobChargeProgress >= 1.0f)
			{
				// One advance can fill more than one charge, so use them all before the next step.
				numJobsToCalculate--;
				calcJobCharger.ConsumeOneCharge();
			}
		}
		
		// return the expected full jobCharger time;
		return calculatedTime;
	}
    
}
