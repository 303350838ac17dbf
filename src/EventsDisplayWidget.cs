/*
 * Shows the player's current timed event in a UI panel that has one sub-panel per event state.
 * EventsDisplayWidget picks a state element from the showing event's state, or a level-locked
 * panel, enables only that element, and passes it event and mission data. EventStateElement fills
 * in the texts, art, vehicle image, reward slots, progress bar and countdown. Awake reads the
 * profile's showing event and subscribes to event-bus messages, level-ups and activation status
 * changes; each bus message and level-up runs RefreshActiveElement and then Set. The CTA button
 * queues a coroutine that resolves the mission, grants rewards, plays animations and redraws the
 * panel.
 */
using System;
using System.Collections;
using com.torvinex.pangolin;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.ui;
using com.torvinex.pangolin.Utility;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One panel per event state. Text and Image references go through null-checked helpers, so a panel
/// can leave out widgets it does not show; ResourceRewards is indexed directly and must be assigned
/// for any panel that receives a real mission.
/// </summary>
public class EventStateElement : MonoBehaviour
{
	/// <summary>
	/// Translation key for the countdown label, formatted with the friendly time span as {0}; the
	/// fallback field is passed as Lang.Tran's second argument.
	/// </summary>
	[SerializeField]
	private string RemainingTimeLang = string.Empty;

	[SerializeField]
	private string RemainingTimeLangFallback = string.Empty;

	[SerializeField]
	private Text Title;

	[SerializeField]
	private Text Desc;

	[SerializeField]
	private Text JobTitle;

	[SerializeField]
	private Text JobDesc;

	[SerializeField]
	private Text JobProgress;

	[SerializeField]
	private Image JobFiller;

	[SerializeField]
	private Text TimeRemaining;

	[SerializeField]
	private Image EventImage;

	[SerializeField]
	private Image CharacterImage;

	[SerializeField]
	private Image CharacterBgImage;

	[SerializeField]
	private Image VehicleImage;

	[SerializeField]
	private Image VehicleCustomImage;

	[SerializeField]
	private SpriteRenderer Vehicle;

	[SerializeField]
	private SpriteRenderer VehicleShadow;

	[SerializeField]
	private SpriteRenderer VehicleDecal;

	[SerializeField]
	private Image EventStampImage;

	[SerializeField]
	private GameObject MissionActiveRoot;

	[SerializeField]
	private GameObject MissionInactiveRoot;

	[SerializeField]
	private Text AllMissionsComplete;

	[SerializeField]
	private Text EventCompleted;

	[SerializeField]
	private Image ClaimButtonImage;

	[SerializeField]
	private Color TrackerColor = Color.green;

	[SerializeField]
	private ResourceSymbol[] ResourceRewards;

	[SerializeField]
	private Button ExternalUrlButton;

	[SerializeField]
	private ChestAmountIcon rewardChestAmountIcon;

	/// <summary>
	/// Filled by the mission Set and read by OnExternalUrlButtonClick; that Set resets it to empty
	/// first, so a link from an earlier mission does not carry over.
	/// </summary>
	private string externalUrl;

	/// <summary>
	/// A null template changes nothing, so the previous content stays. With a template, a
	/// VehicleSprite name shows the plain vehicle Image. Without one, the tinted custom image is
	/// built from the vehicle prefab and shown instead.
	/// </summary>
	public void Set(EventTemplate eventTemplate)
	{
		if (eventTemplate != null)
		{
			SetElement(Title, Lang.Tran(eventTemplate.Name));
			SetElement(Desc, Lang.Tran(eventTemplate.Desc));
			SetElement(EventImage, eventTemplate.Image);
			SetElement(CharacterImage, eventTemplate.CharacterSprite);
			SetElement(CharacterBgImage, eventTemplate.CharacterBgSprite);
			SetElement(EventStampImage, eventTemplate.MissionStampSprite);
			SetElement(AllMissionsComplete, Lang.Tran(eventTemplate.AllMissionsCompleted));
			SetElement(EventCompleted, Lang.Tran(eventTemplate.EventEnded));
			if (!string.IsNullOrEmpty(eventTemplate.VehicleSprite))
			{
				SetElement(VehicleImage, eventTemplate.VehicleSprite);
				SetVehicleImageActive(active: true);
			}
			else
			{
				CreateEventVehicleImage(eventTemplate);
				SetVehicleImageActive(active: false);
			}
		}
	}

	/// <summary>
	/// VehicleImage is always set opposite to Vehicle and VehicleCustomImage, so only one vehicle
	/// display mode is visible at a time.
	/// </summary>
	private void SetVehicleImageActive(bool active)
	{
		if (VehicleImage != null)
		{
			VehicleImage.gameObject.SetActive(active);
		}
		if (Vehicle != null)
		{
			Vehicle.gameObject.SetActive(!active);
		}
		if (VehicleCustomImage != null)
		{
			VehicleCustomImage.gameObject.SetActive(!active);
		}
	}

	/// <summary>
	/// Copies the prefab SpriteRenderer's sprite and shared material onto Vehicle and its shadow,
	/// then sets up the decal and optional car texture.
	/// </summary>
	private void CreateEventVehicle(EventTemplate template)
	{
		if (Vehicle == null)
		{
			return;
		}
		SpriteRenderer spriteRenderer = ResourceCache.Load<SpriteRenderer>(template.EventVehiclePrefab);
		VehicleView vehicleView = spriteRenderer.GetComponent<VehicleView>();
		Vehicle.sprite = spriteRenderer.sprite;
		Vehicle.material = spriteRenderer.sharedMaterial;
		if (VehicleShadow != null)
		{
			VehicleShadow.sprite = spriteRenderer.sprite;
		}
		if (VehicleDecal != null)
		{
			// The prefab's LeagueDecal transform, sprite and colour are copied first, so a
			// template DecalSprite replaces only the sprite, and the colour only when DecalTint is
			// set.
			VehicleDecal.transform.localPosition = vehicleView.LeagueDecal.transform.localPosition;
			VehicleDecal.transform.localScale = vehicleView.LeagueDecal.transform.localScale;
			VehicleDecal.sprite = vehicleView.LeagueDecal.sprite;
			VehicleDecal.color = vehicleView.LeagueDecal.color;
			if (!string.IsNullOrEmpty(template.DecalSprite))
			{
				VehicleDecal.sprite = ResourceCache.Load<Sprite>(template.DecalSprite);
				VehicleDecal.gameObject.SetActive(value: true);
				if (!string.IsNullOrEmpty(template.DecalTint))
				{
					VehicleDecal.color = template.DecalTint.GetColorFromHexString();
				}
			}
			else
			{
				VehicleDecal.gameObject.SetActive(value: false);
			}
		}
		// Recolouring with the three hex colours happens only when the template names a car
		// texture.
		if (!string.IsNullOrEmpty(template.CarTexture))
		{
			TextureUtils.UpdateCustomMaterial(Vehicle.material, ResourceCache.Load<Texture>(template.CarTexture), template.Colour1.GetColorFromHexString(), template.Colour2.GetColorFromHexString(), template.Colour3.GetColorFromHexString());
		}
	}

	/// <summary>
	/// UI version of the vehicle. It takes the spec texture from the prefab material's "_SpecTex"
	/// property and passes it, with the car texture and three colours, into the custom image's
	/// material. Unlike CreateEventVehicle, it runs even when CarTexture is empty.
	/// </summary>
	private void CreateEventVehicleImage(EventTemplate template)
	{
		if (VehicleCustomImage == null)
		{
			return;
		}
		SpriteRenderer spriteRenderer = ResourceCache.Load<SpriteRenderer>(template.EventVehiclePrefab);
		Material sharedMaterial = spriteRenderer.sharedMaterial;
		VehicleCustomImage.sprite = spriteRenderer.sprite;
		Texture carTexture = ResourceCache.Load<Texture>(template.CarTexture);
		Texture specTex = sharedMaterial.GetTexture("_SpecTex");
		Color colour1 = template.Colour1.GetColorFromHexString();
		Color colour2 = template.Colour2.GetColorFromHexString();
		Color colour3 = template.Colour3.GetColorFromHexString();
		VehicleSpriteUtil.SetupColours(VehicleCustomImage.material, carTexture, specTex, colour1, colour2, colour3);
	}

	/// <summary>
	/// A missing entry or template switches to the inactive mission view and shows the external
	/// link button. The chest icon at the end runs in both cases; with no template it is cleared.
	/// </summary>
	public void Set(MissionEntryTO entry, MissionTemplate template)
	{
		if (entry == null || template == null)
		{
			MissionActiveRoot.SetActiveIfExists(activeState: false);
			MissionInactiveRoot.SetActiveIfExists(activeState: true);
			ExternalUrlButton.SetActiveIfExists(activeState: true);
		}
		else
		{
			MissionActiveRoot.SetActiveIfExists(activeState: true);
			MissionInactiveRoot.SetActiveIfExists(activeState: false);
			ClaimButtonImage.SetActiveIfExists(entry.Complete);
			ExternalUrlButton.SetActiveIfExists(template.EventOverrides != null && !string.IsNullOrEmpty(template.EventOverrides.ExternalLinkUrl));
			SetElement(JobTitle, Lang.Tran(template.Name));
			// The translated description is a format string whose {0} receives the mission's
			// target amount as text.
			SetElement(JobDesc, string.Format(Lang.Tran(template.Desc), template.GetAmountAsText()));
			// Progress counts only the gain since the mission started. For example, with Start 40,
			// Current 55 and Amount 30, the label reads 15/30 and the fill is 0.5. If Current
			// reaches 80, the label shows 40/30 but the fill is clamped to 1.
			SetElement(JobProgress, $"<color=#{TrackerColor.GetHexFromColor()}>{template.GetAmountAsText(entry.Current - entry.Start)}/</color>{template.GetAmountAsText()}");
			SetElementFill(JobFiller, Mathf.Clamp01((float)(entry.Current - entry.Start) / (float)template.Amount));
			// Slot i is shown only if the template has an i-th reward; rewards beyond the number
			// of slots are not displayed. Scaled amounts use the player's current level.
			for (int i = 0; i < ResourceRewards.Length; i++)
			{
				bool hasReward = template.Rewards.Length > i;
				ResourceRewards[i].gameObject.SetActive(hasReward);
				if (hasReward)
				{
					int amount = ((!template.RewardsScaleWithLevel) ? template.Rewards[i].amount : RewardUtil.GetModifiedCurrencyAmountAtCurrentLevel(template.Rewards[i]));
					ResourceRewards[i].Set(template.Rewards[i].type, amount);
				}
			}
			externalUrl = string.Empty;
			if (template.EventOverrides != null)
			{
				// Only null is checked here; an empty override name reaches SetElement, which
				// ignores it and keeps the event's own art.
				if (template.EventOverrides.BackgroundImage != null)
				{
					SetElement(EventImage, template.EventOverrides.BackgroundImage);
				}
				if (template.EventOverrides.CharacterSprite != null)
				{
					SetElement(CharacterImage, template.EventOverrides.CharacterSprite);
				}
				if (template.EventOverrides.CharacterBgSprite != null)
				{
					SetElement(CharacterBgImage, template.EventOverrides.CharacterBgSprite);
				}
				if (template.EventOverrides.VehicleSprite != null)
				{
					SetElement(VehicleImage, template.EventOverrides.VehicleSprite);
				}
				if (template.EventOverrides.MissionStampSprite != null)
				{
					SetElement(EventStampImage, template.EventOverrides.MissionStampSprite);
				}
				externalUrl = template.EventOverrides.ExternalLinkUrl;
			}
		}
		if (rewardChestAmountIcon)
		{
			// Passing null hides the chest reward. That happens when there is no template, no
			// chest, or when the reward counter reports the chest cannot be consumed.
			rewardChestAmountIcon.Setup((template?.ChestReward == null || !App.Instance.Profile.RewardCounter.CanConsumeChest(template.ChestReward)) ? null : template.ChestReward);
		}
	}

	public void OnExternalUrlButtonClick()
	{
		if (!string.IsNullOrEmpty(externalUrl))
		{
			Application.OpenURL(externalUrl);
		}
	}

	/// <summary>
	/// A null span disables the label without clearing its text.
	/// </summary>
	public void SetTime(TimeSpan? timeSpan)
	{
		if (TimeRemaining != null)
		{
			TimeRemaining.enabled = timeSpan.HasValue;
		}
		if (timeSpan.HasValue)
		{
			SetElement(TimeRemaining, string.Format(Lang.Tran(RemainingTimeLang, RemainingTimeLangFallback), DateUtils.CreateFriendlyTimeSpanString(timeSpan.Value)));
		}
	}

	private void SetElement(Text label, string text)
	{
		if (label != null)
		{
			label.text = text;
		}
	}

	private void SetElementFill(Image filler, float progress)
	{
		if (filler != null)
		{
			filler.fillAmount = progress;
		}
	}

	/// <summary>
	/// Empty sprite names leave the current sprite in place, which is why event art set earlier
	/// survives a mission with no overrides.
	/// </summary>
	private void SetElement(Image image, string sprite)
	{
		if (image != null && !string.IsNullOrEmpty(sprite))
		{
			ResourceCache.LoadSpriteIntoImage(sprite, image);
		}
	}
}
/// <summary>
/// Owns the five state panels and decides which one is visible. It keeps the shown event and its
/// template in sync, and it drives the countdown and mission completion.
/// </summary>
public class EventsDisplayWidget : MonoBehaviour
{
	[SerializeField]
	private EventStateElement EventInactiveRoot;

	[SerializeField]
	private EventStateElement EventStartingRoot;

	[SerializeField]
	private EventStateElement EventActiveRoot;

	[SerializeField]
	private EventStateElement EventFinishedRoot;

	[SerializeField]
	private EventStateElement EventLevelLockedRoot;

	[SerializeField]
	private Text EventLevelLockedText;

	[SerializeField]
	private RewardEffects RewardEffects;

	[SerializeField]
	private UIAnimSequence CompleteSequence;

	[SerializeField]
	private UIAnimSequence IntroSequence;

	[SerializeField]
	private Text EventActivationText;

	[SerializeField]
	private Button CTAButton;

	/// <summary>
	/// Cached in Awake. If there is no profile or no events object, nothing is subscribed and
	/// ActiveElement stays null, so Update does nothing.
	/// </summary>
	private PlayerProfile Profile;

	private EventEntryTO _activeEvent;

	/// <summary>
	/// The setter looks up the matching template, so ActiveTemplate always follows the entry;
	/// Update needs both to be non-null.
	/// </summary>
	private EventEntryTO ActiveEvent
	{
		get
		{
			return _activeEvent;
		}
		set
		{
			_activeEvent = value;
			ActiveTemplate = ((value != null) ? GameConfigHandler.Instance.Data.GetEventDatabaseById(value.ActiveEvent) : null);
		}
	}

	/// <summary>
	/// Read from the profile's missions rather than from ActiveEvent.ActiveMission, which is what
	/// Set displays.
	/// </summary>
	private PlayerMissions.MissionEntry ActiveMission => Profile.Missions.GetActiveEventMission();

	private EventTemplate ActiveTemplate { get; set; }

	private EventStateElement ActiveElement { get; set; }

	/// <summary>
	/// Order matters here. CheckEvents runs before ShowingEvent is read. ActiveEvent is assigned
	/// before RefreshActiveElement. The panel must be chosen before OnActivationStatusChanged,
	/// because that handler compares ActiveElement with the Starting panel.
	/// </summary>
	private void Awake()
	{
		Profile = App.Instance.Profile;
		if (Profile != null && Profile.Events != null)
		{
			Profile.Events.CheckEvents();
			Profile.EventBus.AddListener<EventShownEvent>(onEventShown, base.gameObject);
			Profile.EventBus.AddListener<EventStartedEvent>(onEventStarted, base.gameObject);
			Profile.EventBus.AddListener<EventFinishedEvent>(onEventFinished, base.gameObject);
			Profile.EventBus.AddListener<EventHiddenEvent>(onEventHidden, base.gameObject);
			// Subscribed here and removed in OnDestroy; without the removal the
			// events object would keep calling into a destroyed widget.
			Profile.Events.OnActivationStatusChanged += OnActivationStatusChanged;
			App.Instance.ProfileUtil.CurrentProfileBus.AddListener<LevelUpEvent>(onLevelUp);
			ActiveEvent = Profile.Events.ShowingEvent;
			RefreshActiveElement();
			Set(ActiveEvent);
			OnActivationStatusChanged(Profile.Events.CurrentActivationStatus);
		}
	}

	/// <summary>
	/// The activation message shows only while the Starting panel is current; a level lock replaces
	/// that panel and so hides the message.
	/// </summary>
	private void OnActivationStatusChanged(PlayerEvents.ActivationStatus newStatus)
	{
		if (ActiveElement == EventStartingRoot)
		{
			EventActivationText.SetActiveIfExists(activeState: true);
			if (EventActivationText != null)
			{
				EventActivationText.text = GetTextForStatus(newStatus);
			}
		}
		else
		{
			EventActivationText.SetActiveIfExists(activeState: false);
		}
	}

	/// <summary>
	/// NotTrying and any unlisted status give an empty string.
	/// </summary>
	private string GetTextForStatus(PlayerEvents.ActivationStatus status)
	{
		switch (status)
		{
		case PlayerEvents.ActivationStatus.NotTrying:
			return string.Empty;
		case PlayerEvents.ActivationStatus.InProgress:
			return Lang.Tran("event-activating", "Event starting, please wait...");
		case PlayerEvents.ActivationStatus.Offline:
			return Lang.Tran("event-activating-offline", "Go online to start the event!");
		case PlayerEvents.ActivationStatus.Failed:
			return Lang.Tran("event-activating-failed", "There was a problem starting the event.\nPlease try again later.");
		default:
			return string.Empty;
		}
	}

	private void onLevelUp(LevelUpEvent e)
	{
		RefreshActiveElement();
		Set(ActiveEvent);
	}

	/// <summary>
	/// The event state maps to a panel, with null or unknown states mapping to the inactive panel.
	/// The level lock then overrides any state. The lock check reads Profile.Events.ShowingEvent,
	/// not ActiveEvent. For example, if MinPlayerLevel is 10 and the player is level 7, the locked
	/// panel shows even for an active event.
	/// </summary>
	private void RefreshActiveElement()
	{
		if (ActiveEvent == null)
		{
			ActiveElement = EventInactiveRoot;
		}
		else
		{
			switch (ActiveEvent.EventState)
			{
			case EventStateType.Starting:
				ActiveElement = EventStartingRoot;
				break;
			case EventStateType.Active:
				ActiveElement = EventActiveRoot;
				break;
			case EventStateType.Finished:
				ActiveElement = EventFinishedRoot;
				break;
			default:
				ActiveElement = EventInactiveRoot;
				break;
			}
		}
		if (Profile.Events.ShowingEvent != null)
		{
			EventTemplate showingTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(Profile.Events.ShowingEvent.ActiveEvent);
			if (showingTemplate != null && showingTemplate.MinPlayerLevel > Profile.Resources.Level)
			{
				ActiveElement = EventLevelLockedRoot;
				// The required level is read from the same ShowingEvent template the check above uses.
				EventLevelLockedText.text = Lang.Tran("event-playerlevellocked-desc", "levelreq", showingTemplate.MinPlayerLevel.ToString(), "Come back when you're level [levelreq] to join this event.");
			}
		}
		// All five roots are switched each time, so exactly one panel is left active.
		EventLevelLockedRoot.gameObject.SetActive(ActiveElement == EventLevelLockedRoot);
		EventStartingRoot.gameObject.SetActive(ActiveElement == EventStartingRoot);
		EventActiveRoot.gameObject.SetActive(ActiveElement == EventActiveRoot);
		EventFinishedRoot.gameObject.SetActive(ActiveElement == EventFinishedRoot);
		EventInactiveRoot.gameObject.SetActive(ActiveElement == EventInactiveRoot);
	}

	private void OnDestroy()
	{
		if (Profile != null && Profile.Events != null)
		{
			Profile.Events.OnActivationStatusChanged -= OnActivationStatusChanged;
			App.Instance.ProfileUtil.CurrentProfileBus.RemoveListener<LevelUpEvent>(onLevelUp);
		}
	}

	/// <summary>
	/// The reference comparison means the template lookup in the ActiveEvent setter runs only for a
	/// different entry. The panel is still refreshed and redrawn every time.
	/// </summary>
	private void onEventShown(EventShownEvent ev)
	{
		if (ActiveEvent != ev.entry)
		{
			ActiveEvent = ev.entry;
		}
		RefreshActiveElement();
		Set(ev.entry);
	}

	private void onEventStarted(EventStartedEvent ev)
	{
		if (ActiveEvent != ev.entry)
		{
			ActiveEvent = ev.entry;
		}
		RefreshActiveElement();
		Set(ev.entry);
	}

	private void onEventFinished(EventFinishedEvent ev)
	{
		if (ActiveEvent != ev.entry)
		{
			ActiveEvent = ev.entry;
		}
		RefreshActiveElement();
		Set(ev.entry);
	}

	/// <summary>
	/// ActiveEvent is cleared only when the hidden entry is the one being shown. Set(null) then
	/// reaches only the no-op template Set, so the panels switch but their content is left as it
	/// was.
	/// </summary>
	private void onEventHidden(EventHiddenEvent ev)
	{
		if (ActiveEvent == ev.entry)
		{
			ActiveEvent = null;
		}
		RefreshActiveElement();
		Set(null);
	}

	/// <summary>
	/// Chooses a panel first if none has been chosen yet. The event template is applied before the
	/// mission. When the entry has no active mission, a null mission and template are passed, which
	/// shows the inactive mission view.
	/// </summary>
	private void Set(EventEntryTO entry)
	{
		if (ActiveElement == null)
		{
			RefreshActiveElement();
		}
		if (ActiveElement != null)
		{
			if (entry == null)
			{
				ActiveElement.Set((EventTemplate)null);
				return;
			}
			EventTemplate eventTemplate = GameConfigHandler.Instance.Data.GetEventDatabaseById(entry.ActiveEvent);
			ActiveElement.Set(eventTemplate);
			MissionEntryTO activeMission = entry.ActiveMission;
			MissionTemplate template = null;
			if (activeMission != null)
			{
				template = GameConfigHandler.Instance.Data.GetMissionDatabaseById(activeMission.Mission);
			}
			ActiveElement.Set(activeMission, template);
		}
	}

	/// <summary>
	/// Runs every frame. Starting counts down to the start and Active counts down to the end; any
	/// other state passes null, which hides the countdown.
	/// </summary>
	private void Update()
	{
		if (ActiveElement != null && ActiveEvent != null && ActiveTemplate != null)
		{
			TimeSpan? timeSpan = null;
			switch (ActiveEvent.EventState)
			{
			case EventStateType.Starting:
				timeSpan = Profile.Events.GetTimeUntilEventStarts();
				break;
			case EventStateType.Active:
				timeSpan = Profile.Events.GetTimeUntilEventEnds();
				break;
			}
			ActiveElement.SetTime(timeSpan);
		}
	}

	/// <summary>
	/// Completion goes through the app's sequence runner rather than running immediately, so it
	/// waits behind any sequences already queued.
	/// </summary>
	public void OnCTAButtonClicked()
	{
		if (ActiveEvent != null)
		{
			PlayerMissions.MissionEntry activeMission = ActiveMission;
			if (activeMission != null)
			{
				App.Instance.SequenceRunner.QueueAppend(CompleteMissionSequence, activeMission);
			}
		}
	}

	/// <summary>
	/// The level is captured before ResolveMission, so level-scaled rewards use the level the
	/// player had when claiming, even if the claim raises it. Rewards and animations happen only on
	/// Success. The loops check for null again on each frame because an animation object can be
	/// destroyed while the coroutine waits.
	/// </summary>
	public IEnumerator CompleteMissionSequence(PlayerMissions.MissionEntry mission)
	{
		int playerLevelAtRewardTime = Profile.Resources.Level;
		if (Profile.Missions.ResolveMission(mission, OpTypes.Real) == PlayerMissions.ResolveMissionResult.Success)
		{
			if (mission.Template != null && mission.Template.Rewards != null)
			{
				foreach (Resource resource in mission.Template.Rewards)
				{
					if (resource != null)
					{
						int amount = ((!mission.Template.RewardsScaleWithLevel) ? resource.amount : RewardUtil.GetModifiedCurrencyAmount(resource, playerLevelAtRewardTime));
						Profile.ProcessReward(RewardEffects, new RewardEffects.RewardEffectParameters(resource.type, amount, 0, 0f, 0.65f, base.transform as RectTransform));
					}
				}
			}
			if (CompleteSequence != null)
			{
				CompleteSequence.OnTriggerSequence();
				while (CompleteSequence != null && CompleteSequence.IsPlaying())
				{
					yield return null;
				}
			}
			// The panel is redrawn between the completion and intro animations, so the next
			// mission is in place before the intro plays.
			Set(ActiveEvent);
			if (IntroSequence != null)
			{
				IntroSequence.OnTriggerSequence();
				while (IntroSequence != null && IntroSequence.IsPlaying())
				{
					yield return null;
				}
			}
		}
	}
}
