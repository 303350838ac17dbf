/*
 * Switches between an active-event object and an inactive-event object depending on whether the
 * current profile has an active event, and counts down the time left while one runs. It refreshes
 * on enable and whenever the profile bus reports a level-up, an event start or an event end. The
 * same three listeners are removed on disable, so a disabled widget gets no bus events.
 */
using System;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using UnityEngine;
using UnityEngine.UI;

public class NotifyEventUI : MonoBehaviour
{
	[SerializeField]
	private GameObject eventActive;

	[SerializeField]
	private GameObject eventInactive;

	[SerializeField]
	private Text eventTimerText;

	private void OnEnable()
	{
		// Refreshing first makes the display correct before any bus event arrives.
		Refresh();
        App.Instance.ProfileUtil.CurrentProfileBus.AddListener<LevelUpEvent>(OnLevelUp);
        App.Instance.ProfileUtil.CurrentProfileBus.AddListener<EventStartedEvent>(HandleEventStarted);
        App.Instance.ProfileUtil.CurrentProfileBus.AddListener<EventFinishedEvent>(HandleEventFinished);
	}

	private void OnDisable()
	{
        App.Instance.ProfileUtil.CurrentProfileBus.RemoveListener<LevelUpEvent>(OnLevelUp);
        App.Instance.ProfileUtil.CurrentProfileBus.RemoveListener<EventStartedEvent>(HandleEventStarted);
        App.Instance.ProfileUtil.CurrentProfileBus.RemoveListener<EventFinishedEvent>(HandleEventFinished);
	}

	private void HandleEventFinished(EventFinishedEvent obj)
	{
		Refresh();
	}

	private void HandleEventStarted(EventStartedEvent obj)
	{
		Refresh();
	}

	private void OnEventStateChanged(EventEntryTO to)
	{
		Refresh();
	}

	private void Refresh()
	{
		EventEntryTO eventEntryTO = App.Instance.Profile.Events.ActiveEvent;
		// Exactly one of the two objects is active at any time.
		this.eventActive.SetActive(eventEntryTO != null);
		this.eventInactive.SetActive(eventEntryTO == null);
	}

	private void OnLevelUp(LevelUpEvent levelUpEvent)
	{
		Refresh();
	}

	/// <summary>
	/// Runs every frame. When there is no active event or no end time, the timer text is left as it
	/// was.
	/// </summary>
	private void Update()
	{
		if (App.Instance.Profile.Events.ActiveEvent == null)
		{
			return;
		}
		TimeSpan? timeUntilEventEnds = App.Instance.Profile.Events.GetTimeUntilEventEnds();
		if (timeUntilEventEnds.HasValue)
		{
			this.eventTimerText.text = DateUtils.CreateFriendlyTimeSpanString(timeUntilEventEnds.Value, string.Empty, false);
		}
	}
}
