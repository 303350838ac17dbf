/*
 * Tracks a player's live events as EventEntryTO records in EventLog and moves each record through
 * Starting, Active, Finished and Inactive by comparing server time with the show, start, end and
 * hide dates of each enabled EventTemplate in the game config. CheckEvents starts a coroutine that
 * walks the event database. It creates, starts, finishes or removes log entries, fires the
 * matching bus events, then assigns the first uncompleted event mission and the pickup sprites.
 * Some events need a server round trip to start, and CurrentActivationStatus and its change
 * callback report how that attempt is going. Resolved event missions are recorded and trigger a
 * new check, and the log is copied to and from UserProfileTO.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torvinex.pangolin;
using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using pangolin.Utility;
using UnityEngine;

/// <summary>
/// Handles player live event data
/// </summary>
public class PlayerEvents : IProfileComponent
{
    public const string LogCH = "Events";
    
    /// <summary>
    /// Reports the latest attempt to start an event. InProgress means a server response is awaited.
    /// Offline means a server start is required but the network is missing or not connected. Failed
    /// means the server returned nothing or a non-Ok result. NotTrying covers every other case.
    /// </summary>
    public enum ActivationStatus
    {
        NotTrying,
        InProgress,
        Offline,
        Failed,
    }
    
    public ActivationStatus CurrentActivationStatus
    {
        get
        {
            return activationStatus;
        }
        
        private set
        {
            // The callback fires only on a real change, so setting the same value twice notifies
            // listeners once.
            if (activationStatus != value)
            {
                activationStatus = value;
                OnActivationStatusChanged(activationStatus);
            }
        }
    }
    
    //////////////////////////////////////////////////////////////////////////
    // Private data
    //////////////////////////////////////////////////////////////////////////
    
    /// <summary>
    /// The current Event activity status
    /// </summary>
    ActivationStatus activationStatus;
    
    /// <summary>
    /// The last registered mission.
    /// </summary>
    private PlayerMissions.MissionEntry _ActiveMission;
    
    //////////////////////////////////////////////////////////////////////////
    // Public data
    //////////////////////////////////////////////////////////////////////////


    /// <summary>
    /// The player profile.
    /// </summary>
    public readonly PlayerProfile Profile;

    /// <summary>
    /// Event log.
    /// </summary>
    public readonly List<EventEntryTO> EventLog = new List<EventEntryTO>();

    /// <summary>
    /// Invoked when player event's status changes.
    /// </summary>
    public Action<ActivationStatus> OnActivationStatusChanged = delegate { };
    
//////////////////////////////////////////////////////////////////////////
// Methods
//////////////////////////////////////////////////////////////////////////

    public PlayerEvents(PlayerProfile profile)
    {
        // The enum's default value is already NotTrying, so this assignment leaves the value
        // unchanged and raises no OnActivationStatusChanged callback.
        CurrentActivationStatus = ActivationStatus.NotTrying;

        Profile = profile;
        // Dispose removes these same two handlers. Until it is called, the profile's bus keeps
        // calling into this instance.
        Profile.EventBus.AddListener<MissionComplete>(HandleMissionComplete);
        Profile.EventBus.AddListener<MissionResolved>(HandleMissionResolved);
    }
    
    /// <summary>
    /// Event that is currently being displayed
    /// </summary>
    public EventEntryTO ShowingEvent
    {
        get
        {
            // Unlike ActiveEvent, this accepts entries in any state but Inactive, including
            // Starting and Finished, and it skips the player-level check. It returns the first
            // qualifying entry in log order.
            if (!FeatureFlags.LiveEvents)
            {
                return null;
            }

            foreach (EventEntryTO entry in EventLog)
            {
                var eventTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(entry.ActiveEvent);
                if (eventTemplate == null || !eventTemplate.Enabled || entry.EventState == EventStateType.Inactive)
                {
                    continue;
                }

                return entry;
            }
            return null;
        }
    }

    /// <summary>
    /// Active event.
    /// </summary>
    public EventEntryTO ActiveEvent
    {
        get
        {
            if (!FeatureFlags.LiveEvents)
            {
                return null;
            }

            // Returns the first entry in log order that is Active, has an enabled template and
            // meets the level gate. For example, a player at level 4 gets null for an Active entry
            // whose template has MinPlayerLevel 5.
            foreach (EventEntryTO entry in EventLog)
            {
                var eventTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(entry.ActiveEvent);
                if (entry.EventState == EventStateType.Active
                    && eventTemplate != null 
                    && eventTemplate.Enabled
                    && Profile.Resources.Level >= eventTemplate.MinPlayerLevel)
                {   
                    return entry;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Currently active mission, or null
    /// </summary>
    public PlayerMissions.MissionEntry ActiveMission
    {
        get
        {
            if (!FeatureFlags.LiveEvents)
            {
                return null;
            }

            // The MissionEntry wrapper is cached in _ActiveMission and rebuilt only when the
            // event's mission id differs from the cached template id. Repeated reads therefore
            // return the same object while the mission is unchanged.
            EventEntryTO activeEvent = ActiveEvent;

            if (activeEvent != null && activeEvent.ActiveMission != null)
            {
                if (_ActiveMission == null || _ActiveMission.Template.id != activeEvent.ActiveMission.Mission)
                {
                    _ActiveMission = new PlayerMissions.MissionEntry(activeEvent.ActiveMission);
                }
            }
            else if (activeEvent == null || activeEvent.ActiveMission == null)
            {
                // Clearing the cache here means a later mission, even one with an earlier id,
                // always gets a fresh wrapper.
                _ActiveMission = null;
            }

            return _ActiveMission;
        }
    }
    
    public TimeSpan? GetTimeUntilEventStarts()
    {
        // This is based on ShowingEvent rather than ActiveEvent, so a countdown is available for
        // an entry still in Starting, before the event begins.
        EventEntryTO activeEvent = this.ShowingEvent;
        if (activeEvent == null)
        {
            return null;
        }
        
        var eventTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(activeEvent.ActiveEvent);
        if (eventTemplate == null || !eventTemplate.Enabled)
        {
            return null;
        }
        
        // The start time is stored as Unix milliseconds, converted to a UTC DateTime, and compared
        // with the server clock instead of the device clock.
        DateTime startDate = DateUtils.UnixMsToDateTime(eventTemplate.GetStartDate()).ToUniversalTime();
        DateTime now = ServerTime.Instance.GetCurrentTime();
        
        // If start is at 12:00, a time of 11:30 gives 30 minutes, while 12:05 gives TimeSpan.Zero
        // rather than a negative span.
        if (now >= startDate)
        {
            return TimeSpan.Zero;
        }
        
        return startDate - now;
    }

    public TimeSpan? GetTimeUntilEventEnds()
    {
        // Returns null unless an event is Active and the player meets its level gate.
        EventEntryTO activeEvent = this.ActiveEvent;
        if (activeEvent == null)
        {
            return null;
        }
        
        var eventTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(activeEvent.ActiveEvent);
        if (eventTemplate == null || !eventTemplate.Enabled)
        {
            return null;
        }

        DateTime endDate = DateUtils.UnixMsToDateTime(eventTemplate.EndDateMsecs).ToUniversalTime();
        DateTime now = ServerTime.Instance.GetCurrentTime();
        
        // Once the end time has passed, this returns null instead of zero, unlike the start
        // countdown.
        if (now >= endDate)
        {
            return null;
        }
        
        return endDate - now;
    }

    //////////////////////////////////////////////////////////////////////////
    // IProfileComponent functionality
    //////////////////////////////////////////////////////////////////////////

    /// <inheritdoc />
    public void Dispose()
    {
        // Undoes the bus subscriptions from the constructor and the network subscription that
        // CheckEvents adds.
        Profile.EventBus.RemoveListener<MissionComplete>(HandleMissionComplete);
        Profile.EventBus.RemoveListener<MissionResolved>(HandleMissionResolved);

        if (App.Instance.Network != null)
        {
            App.Instance.Network.OnNetworkStateChanged -= HandleNetworkStateChanged;
        }
    }

    private void HandleNetworkStateChanged(NetworkManager.NetworkState newState)
    {
        // Reconnecting re-runs the full check, so an event left Offline because it must go online
        // to start is tried again.
        if (newState == NetworkManager.NetworkState.Connected)
        {
            CheckEvents();
        }
    }

    /// <summary>
    /// Called when a mission is complete.
    /// </summary>
    private void HandleMissionComplete(MissionComplete missionComplete)
    {
        PlayerMissions.MissionEntry mission = missionComplete.mission;

        if (!FeatureFlags.LiveEvents)
        {
            return;
        }
        
        if (mission != null && mission.Template != null && mission.Template.MissionCategory == MissionCategoryType.Event)
        {
        }
    }
    
    /// <summary>
    /// Called when a mission is resolved.
    /// </summary>
    private void HandleMissionResolved(MissionResolved missionResolved)
    {
        if (!FeatureFlags.LiveEvents)
        {
            return;
        }
        
        PlayerMissions.MissionEntry mission = missionResolved.mission;

        // Only missions in the Event category are handled here. The active mission is closed only
        // when its id matches the resolved mission.
        if (mission != null && mission.Template != null && mission.Template.MissionCategory == MissionCategoryType.Event)
        {
            EventEntryTO activeEvent = this.ActiveEvent;
            if (activeEvent != null && activeEvent.ActiveMission != null && activeEvent.ActiveMission.Mission == mission.Template.id)
            {
                // Notify the server that mission has been completed
                App.Instance.Network.NotifyEventMissionCompleted(activeEvent.ActiveEvent, mission.Template.id);

                // Adding the id to CompletedMissions makes TryStartEventMission skip this mission
                // when it picks the next one.
                ArrayUtils.AddToArray(ref activeEvent.CompletedMissions, mission.Template.id);

                ShowMissionOutro(mission.Template);
                // The outro is shown before ActiveMission is cleared. Clearing it lets the
                // CheckEvents call below assign the next uncompleted mission.
                activeEvent.ActiveMission = null;
            }
            
            // This runs for every resolved event-category mission, whether or not it matched the
            // active one.
            CheckEvents();
        }
    }
    
    /// <summary>
    /// Copies information from UserProfileTO to this object.
    /// </summary>
    public void PopulateFromTO(UserProfileTO userProfile)
    {
        // Replaces the whole log with the entries from the transfer object. The list holds those
        // same entry objects.
        EventLog.Clear();
        EventLog.AddRange(userProfile.Events);
    }

    /// <summary>
    /// Copies information from this object to UserProfileTO.
    /// </summary>
    public void PopulateToTO(UserProfileTO userProfile)
    {        
        // ToArray builds a new array, but the elements are the same EventEntryTO objects held in
        // EventLog.
        userProfile.Events = EventLog.ToArray();
    }
    
    /// <summary>
    /// Check if certain events should be activated or de-activated
    /// also handles intro and outro flows
    /// </summary>
    public void CheckEvents()
    {
        // Ensure we start when network is ready
        if(App.Instance.Network != null)
        {
            //Unsubscribe first to avoid duplicate subscriptions
            App.Instance.Network.OnNetworkStateChanged -= HandleNetworkStateChanged;
            App.Instance.Network.OnNetworkStateChanged += HandleNetworkStateChanged;
        }

        // The scan itself runs later as a coroutine, so CheckEvents returns before any entry state
        // has changed.
        App.Instance.StartProfiledCoroutine("StartCheckEvents", StartCheckEvents());
    }

    private IEnumerator StartCheckEvents()
    {
        if (!FeatureFlags.LiveEvents)
        {
            yield break;
        }

        // The time is read once. The loop can wait on a server start, so later templates are still
        // compared against this earlier time.
        DateTime now = ServerTime.Instance.GetCurrentTime();
        EventTemplate[] eventDatabase = GameConfigHandler.Instance.Data.EventDatabase;
        for (int i = 0; i < eventDatabase.Length; i++)
        {
            EventTemplate eventTemplate = eventDatabase[i];
            // Disabled templates are skipped entirely, so their log entries are neither finished
            // nor removed by this pass.
            if (eventTemplate.Enabled)
            {
                var existingEventTO = EventLog.Find(s => s.ActiveEvent == eventTemplate.id);
                // The four dates set the windows. An entry exists from show until hide, may start
                // from start until end, finishes at end and is removed at hide. With show on day
                // 1, start day 3, end day 10 and hide day 12, a check on day 2 only creates the
                // entry. On day 3 or later, for a player meeting MinPlayerLevel, the loop waits
                // for TryStartEvent before moving to the next template.
                DateTime showDate = DateUtils.UnixMsToDateTime(eventTemplate.ShowDateMsecs).ToUniversalTime();
                DateTime startDate = DateUtils.UnixMsToDateTime(eventTemplate.GetStartDate()).ToUniversalTime();
                DateTime endDate = DateUtils.UnixMsToDateTime(eventTemplate.EndDateMsecs).ToUniversalTime();
                DateTime hideDate = DateUtils.UnixMsToDateTime(eventTemplate.HideDateMsecs).ToUniversalTime();

                // Check if we should create the event
                if (now >= showDate && now < hideDate && existingEventTO == null)
                {
                    // Create the entry
                    existingEventTO = new EventEntryTO();
                    // An entry is created only inside the show–hide window, and it begins in
                    // Starting with no mission and an empty completed list.
                    existingEventTO.ActiveEvent = eventTemplate.id;
                    existingEventTO.ActiveMission = null;
                    existingEventTO.CompletedMissions = new string[0];
                    existingEventTO.EventState = EventStateType.Starting;

                    // add to event log
                    EventLog.Add(existingEventTO);

                    // Every newly shown event resets the player's PickupCurrency1 balance to zero.
                    Profile.Resources.Set(ResourceType.PickupCurrency1, 0);

                    Profile.EventBus.Fire(new EventShownEvent { entry = existingEventTO });

                    Profile.MarkDirty();
                }
                    
                // Check for event start 
                if (now >= startDate && now < endDate && existingEventTO != null 
                    && existingEventTO.EventState != EventStateType.Active
                    && Profile.Resources.Level >= eventTemplate.MinPlayerLevel)
                {
                    // Start event
                    yield return App.Instance.StartCoroutine(TryStartEvent(existingEventTO));
                }

                // Check for event end 
                bool eventJustFinished = false;
                // The Finished transition happens once, and eventJustFinished marks that it
                // happened during this pass.
                if (   now >= endDate && existingEventTO != null 
                    && existingEventTO.EventState != EventStateType.Finished 
                    && existingEventTO.EventState != EventStateType.Inactive)
                {
                    existingEventTO.EventState = EventStateType.Finished;
                    eventJustFinished = true;
                                        
                    Profile.EventBus.Fire(new EventFinishedEvent { entry = existingEventTO });

                    Profile.MarkDirty();
                }
                
                // Check for event hide 
                if (now >= hideDate && existingEventTO != null)
                {
                    // If the end and hide dates have both passed in one pass, the entry goes
                    // Finished then Inactive here. The outro check below then fails on state, even
                    // though eventJustFinished is true.
                    existingEventTO.EventState = EventStateType.Inactive;
                    
                    Profile.EventBus.Fire(new EventHiddenEvent { entry = existingEventTO });
            
                    // The local variable still holds the removed entry, so the mission and sprite
                    // steps below see it in the Inactive state.
                    EventLog.Remove(existingEventTO);
                    Profile.MarkDirty();
                }

                // Do we show the outro flow?
                if (existingEventTO != null && existingEventTO.EventState == EventStateType.Finished && eventJustFinished)
                {
                    // The outro runs only in the pass that finished the event, so later checks do
                    // not replay it.
                    ShowOutroFlow(existingEventTO.ActiveEvent);
                }
                
                // Check for mission start 
                TryStartEventMission(existingEventTO);
                
                // Set sprite
                SetPickupSprite(eventTemplate, existingEventTO);
            }
        }

    }
    
    /// <summary>
    /// Sprites are applied only for Active or Finished entries. Starting and Inactive entries, and
    /// templates with no entry yet, leave the current sprites untouched.
    /// </summary>
    private void SetPickupSprite(EventTemplate eventTemplate, EventEntryTO existingEventTo)
    {
        if (existingEventTo == null || existingEventTo.EventState == EventStateType.Inactive || existingEventTo.EventState == EventStateType.Starting)
        {
            return;
        }

        if (eventTemplate != null)
        {
            Sprite generalPickupSprite = TryGetSprite(eventTemplate.PickupCurrency_General);
            Sprite pickup1Sprite = TryGetSprite(eventTemplate.PickupCurrency1);
            Sprite pickup2Sprite = TryGetSprite(eventTemplate.PickupCurrency2);
            Sprite pickup3Sprite = TryGetSprite(eventTemplate.PickupCurrency3);
            
            // Mission overrides
            var missionEntryTO = existingEventTo.ActiveMission;
            // Each mission override replaces the event sprite only when it loads a non-null
            // sprite. Otherwise the ?? keeps the event-level one.
            if (missionEntryTO != null && !string.IsNullOrEmpty(missionEntryTO.Mission))
            {
                var missionTemplate = GameConfigHandler.Instance.Data.GetMissionDatabaseById(missionEntryTO.Mission);
                if (missionTemplate != null && missionTemplate.EventOverrides != null)
                {
                    generalPickupSprite = TryGetSprite(missionTemplate.EventOverrides.PickupCurrency_General) ?? generalPickupSprite;
                    pickup1Sprite = TryGetSprite(missionTemplate.EventOverrides.PickupCurrency1) ?? pickup1Sprite;
                    pickup2Sprite = TryGetSprite(missionTemplate.EventOverrides.PickupCurrency2) ?? pickup2Sprite;
                    pickup3Sprite = TryGetSprite(missionTemplate.EventOverrides.PickupCurrency3) ?? pickup3Sprite;
                }
            }

            SetPickupSprites(generalPickupSprite, pickup1Sprite, pickup2Sprite, pickup3Sprite);
        }
    }
    
    private Sprite TryGetSprite(string path)
    {
        // An empty or null path yields null without touching the cache, and that null lets callers
        // fall back to another sprite.
        if(string.IsNullOrEmpty(path))
        {
            return null;
        }
        return ResourceCache.Load<Sprite>(path);
    }
    
    /// <summary>
    /// A null argument leaves the previously set sprite in place. The general pickup sprite goes to
    /// the resource sprite for PickupCurrency1, and the other three fill the event sprite slots.
    /// </summary>
    private void SetPickupSprites(Sprite generalPickup, Sprite pickup1, Sprite pickup2, Sprite pickup3)
    {
        if(generalPickup != null)
        {
            GameConfigHandler.Instance.SetResourceSprite(ResourceType.PickupCurrency1, generalPickup);
        }
        if (pickup1 != null)
        {
            GameConfigHandler.Instance.SetEventSprite(GameConfigHandler.EventSprite.PickupCurrency1, pickup1);
        }
        
        if (pickup2 != null)
        {
            GameConfigHandler.Instance.SetEventSprite(GameConfigHandler.EventSprite.PickupCurrency2, pickup2);
        }
        
        if (pickup3 != null)
        {
            GameConfigHandler.Instance.SetEventSprite(GameConfigHandler.EventSprite.PickupCurrency3, pickup3);
        }
    }

    private IEnumerator TryStartEvent(EventEntryTO existingEventTO)
    {
        EventTemplate template = GameConfigHandler.Instance.Data.GetEventDatabaseById(existingEventTO.ActiveEvent);
        // Templates that do not require going online start locally and at once. A missing template
        // falls through to the network path.
        if (template != null && !template.MustGoOnlineToStart)
        {
            StartEvent(existingEventTO);
            yield break;
        }
        else if (App.Instance.Network == null || App.Instance.Network.State != NetworkManager.NetworkState.Connected)
        {
            // No request is made. HandleNetworkStateChanged retries once the network reports
            // Connected, provided CheckEvents has subscribed it.
            CurrentActivationStatus = ActivationStatus.Offline;
            yield break;
        }

        CurrentActivationStatus = ActivationStatus.InProgress;
        
        // Request server to start event
        yield return App.Instance.StartCoroutine(App.Instance.Network.RequestEventStart((existingEventTO.ActiveEvent), delegate(StartEventResp response)
        {
            // A null response or any non-Ok result marks the attempt Failed, and Failed stays set
            // after this coroutine ends.
            if (response != null && response.result == StartEventResult.Ok)
            {
                StartEvent(existingEventTO);
            }
            else
            {
                CurrentActivationStatus = ActivationStatus.Failed;
            }
        }));
        
        // If the request finishes without the callback changing the status, it is reset so the
        // status does not stay InProgress. On success, StartEvent has already set NotTrying.
        if (CurrentActivationStatus == ActivationStatus.InProgress)
        {
            CurrentActivationStatus = ActivationStatus.NotTrying;
        }
    }

    private void StartEvent(EventEntryTO existingEventTO)
    {
        // The state must become Active first. TryStartEventMission requires Active, and
        // SetPickupSprite ignores Starting entries.
        existingEventTO.EventState = EventStateType.Active;
            
        // Is there are any missions that should be active?
        TryStartEventMission(existingEventTO);
        
        // Set sprites
        EventTemplate eventTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(existingEventTO.ActiveEvent);
        SetPickupSprite(eventTemplate, existingEventTO);
        
        Profile.EventBus.Fire(new EventStartedEvent { entry = existingEventTO });           
        Profile.MarkDirty();
        
        // Resetting the status here covers the local start path, which never set InProgress. The
        // event intro flow follows and runs only if its conditions pass.
        CurrentActivationStatus = ActivationStatus.NotTrying;
        
        // Do we show the intro flow?
        ShowIntroFlow(existingEventTO.ActiveEvent);
    }

    /// <summary>
    /// Looks for intro flow and tries to start it
    /// </summary>
    private void ShowMissionIntro(MissionTemplate missionTemplate)
    {
        // Only runs when the mission template carries an intro flow in its event overrides.
        if (missionTemplate != null && missionTemplate.EventOverrides != null && missionTemplate.EventOverrides.IntroFlow != null)
        {
            // kick in intro!
            TryStartFlow(missionTemplate.EventOverrides.IntroFlow);
        }
    }

    /// <summary>
    /// Looks for outro flow and tries to start it
    /// </summary>
    private void ShowMissionOutro(MissionTemplate missionTemplate)
    {
        // Only runs when the mission template carries an outro flow in its event overrides.
        if (missionTemplate != null && missionTemplate.EventOverrides != null && missionTemplate.EventOverrides.OutroFlow != null)
        {
            // kick in outro!
            TryStartFlow(missionTemplate.EventOverrides.OutroFlow);
        }
    }

    /// <summary>
    /// Looks for intro flow and tries to start it
    /// </summary>
    private void ShowIntroFlow(string templateId)
    {
        // The intro belongs to the event template itself, not to any mission.
        var template = GameConfigHandler.Instance.Data.GetEventDatabaseById(templateId);
        if (template != null && template.IntroFlow != null)
        {
            // kick in intro!
            TryStartFlow(template.IntroFlow);
        }
    }

    /// <summary>
    /// Looks for outro flow and tries to start it
    /// </summary>
    private void ShowOutroFlow(string templateId)
    {
        // The outro belongs to the event template itself, not to any mission.
        var template = GameConfigHandler.Instance.Data.GetEventDatabaseById(templateId);
        if (template != null && template.OutroFlow != null)
        {
            // kick in outro!
            TryStartFlow(template.OutroFlow);
        }
    }
    
    // Try start the flow, will only succeed if the players fills the requirements
    private void TryStartFlow(OnboardingFlowTemplate template)
    {
        // Every condition in the flow template must hold, because the test type is And. Otherwise
        // the flow is silently skipped.
        if (Profile.Stats.CheckConditions(template.conditions, PlayerStats.TestTypes.And))
        {
            App.Instance.StartOnboardingFlow(template);
        }
    }

    private void TryStartEventMission(EventEntryTO existingEventTO)
    {
        // A mission is assigned only to an Active entry that has none, so an existing mission is
        // never replaced here.
        if (existingEventTO != null && existingEventTO.EventState == EventStateType.Active && existingEventTO.ActiveMission == null)
        {
            EventTemplate eventTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(existingEventTO.ActiveEvent);
            if (eventTemplate != null && eventTemplate.Enabled)
            {
                List<MissionTemplate> eventMissions = new List<MissionTemplate>(eventTemplate.EventMissions);
                
                // Get first mission that has not been completed (by matching with completedMissions)
                MissionTemplate activeMissionTemplate = eventMissions.FirstOrDefault((MissionTemplate s) => 
                {
                    // Picks the first non-null mission in template order whose id is not
                    // completed. With missions A, B and C and completed {A}, B is chosen. With all
                    // three completed, none is chosen and the entry keeps no mission.
                    return s != null && (existingEventTO.CompletedMissions == null || !existingEventTO.CompletedMissions.Contains(s.id));
                });
                if (activeMissionTemplate != null)
                {
                    MissionEntryTO missionEntryTO = new MissionEntryTO();
                    missionEntryTO.Mission = activeMissionTemplate.id;
                    // Level-scoped missions count from zero. Others snapshot the current global
                    // stat, so only progress made from now counts. For example, a global stat of
                    // 120 sets both Start and Current to 120.
                    missionEntryTO.Start = (activeMissionTemplate.Scope == StatScopeType.Level) ? 0 : Profile.Stats.Get(activeMissionTemplate.Stat, StatScopeType.Global);
                    missionEntryTO.Current = missionEntryTO.Start;
                    missionEntryTO.Active = true;
                    missionEntryTO.IsNew = true;

                    // Storing the mission on the entry makes ActiveMission and the sprite and
                    // prefab overrides pick it up.
                    existingEventTO.ActiveMission = missionEntryTO;
                    
                    Profile.MarkDirty();
                    
                    // Notify the server that mission has been started
                    App.Instance.Network.NotifyEventMissionStart(eventTemplate.id, activeMissionTemplate.id);
                    
                    // Analytics - event mission started event
                    PangolinAnalytics.TrackMissionStart(activeMissionTemplate.id, eventTemplate.id);
                    
                    // Start mission intro flow
                    ShowMissionIntro(activeMissionTemplate);
                }
            }
        }
    }

    /// <summary>
    /// This is called when player destroys vehicles
    /// Tries to pick the correct prefab for this event
    /// </summary>
    /// <returns>The event prefab path.</returns>
    /// <param name="templateEventPrefabOverride">Template event prefab override.</param>
    public string GetEventPrefabPath(EventPrefabOverrideType templateEventPrefabOverride)
    {
        string prefabPath = null;
        // Returns null when the override type is None or no event is active for this player.
        if (templateEventPrefabOverride != EventPrefabOverrideType.None && ActiveEvent != null)
        {
            EventTemplate eventTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(ActiveEvent.ActiveEvent);
            if (eventTemplate != null)
            {
                // get the prefab
                if (templateEventPrefabOverride == EventPrefabOverrideType.BigVehicle)
                {
                    prefabPath = eventTemplate.EventBigVehiclePrefab;
                }
                else if (templateEventPrefabOverride == EventPrefabOverrideType.Vehicle)
                {
                    prefabPath = eventTemplate.EventVehiclePrefab;
                }
            }

            // A non-empty mission override takes precedence over the event template's prefab of
            // the same kind. An empty override keeps the event's path.
            if (ActiveEvent.ActiveMission != null && !string.IsNullOrEmpty(ActiveEvent.ActiveMission.Mission))
            {
                MissionTemplate missionTemplate = GameConfigHandler.Instance.Data.GetMissionDatabaseById(ActiveEvent.ActiveMission.Mission);
                if (missionTemplate != null && missionTemplate.EventOverrides != null)
                {
                    if (templateEventPrefabOverride == EventPrefabOverrideType.BigVehicle)
                    {
                        prefabPath = (!string.IsNullOrEmpty(missionTemplate.EventOverrides.EventBigVehiclePrefab)) ? missionTemplate.EventOverrides.EventBigVehiclePrefab : prefabPath;
                    }
                    else if (templateEventPrefabOverride == EventPrefabOverrideType.Vehicle)
                    {
                        prefabPath = (!string.IsNullOrEmpty(missionTemplate.EventOverrides.EventVehiclePrefab)) ? missionTemplate.EventOverrides.EventVehiclePrefab : prefabPath;
                    }
                }
            }
        }
        
        return prefabPath;
    }
}
