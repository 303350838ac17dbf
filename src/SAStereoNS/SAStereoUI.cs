/*
 * Holds whatever the stereo last pushed to it (input list, controls flag, current input, playing
 * state, display event) in read-only properties for other code to read. Only the controls flag and
 * the display event change what is on screen. Button clicks go straight to the stereo, and the
 * panel is only registered if the stereo exists when it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SAStereoNS
{
	/// <summary>
	/// The stereo's on-screen panel. Registers with the stereo while enabled, shows what the stereo
	/// tells it to show and passes its buttons on to the stereo.
	/// </summary>
	public class SAStereoUI : MonoBehaviour, iStereoUI
	{
		public Text DisplayText;
		public Button PlayPauseButton;
		public Button SkipBackButton;
		public Button SkipNextButton;
		public Button DisplayButton;
		public Button InputButton;

		public List<string> InputNameIds { get; private set; }
		public bool ControlsEnabled { get; private set; }
		public iSAStereoInput CurrentInput { get; private set; }
		public bool IsPlaying { get; private set; }
		public SAStereoDisplayUpdateEventBase Display { get; private set; }

		protected void Awake()
		{
			// Each listener reads SAStereo.Instance when the click happens, not here. The
			// listeners are added once, so they stay in place across disable and enable.
			PlayPauseButton.onClick.AddListener(() => SAStereo.Instance.PlayPauseButtonPressed());
			SkipBackButton.onClick.AddListener(() => SAStereo.Instance.SkipBackButtonPressed());
			SkipNextButton.onClick.AddListener(() => SAStereo.Instance.SkipNextButtonPressed());
			DisplayButton.onClick.AddListener(() => SAStereo.Instance.DisplayButtonPressed());
			InputButton.onClick.AddListener(() => SAStereo.Instance.InputButtonPressed());
		}

		protected void OnEnable()
		{
			// A panel enabled before any stereo exists stays unregistered until it is disabled and
			// enabled again.
			if (SAStereo.Instance != null)
			{
				SAStereo.Instance.RegisterUI(this);
			}
		}

		protected void OnDisable()
		{
			if (SAStereo.Instance != null)
			{
				SAStereo.Instance.DeregisterUI(this);
			}
		}

		public void SetInputs(List<string> inputNameIds)
		{
			InputNameIds = inputNameIds;
		}

		public void SetControls(bool enabled)
		{
			ControlsEnabled = enabled;
			// The display and input buttons stay interactable; only these three follow the input's
			// controls flag.
			PlayPauseButton.interactable = enabled;
			SkipBackButton.interactable = enabled;
			SkipNextButton.interactable = enabled;
		}

		public void SetCurrentInput(iSAStereoInput input)
		{
			CurrentInput = input;
		}

		public void UpdatePlayingState(bool isPlaying)
		{
			IsPlaying = isPlaying;
		}

		public void UpdateDisplay(SAStereoDisplayUpdateEventBase displayUpdateEvent)
		{
			Display = displayUpdateEvent;

			var nowPlaying = displayUpdateEvent as SAStereoDisplayUpdateEventNowPlaying;
			var message = displayUpdateEvent as SAStereoDisplayUpdateEventTextMessage;
			// A now-playing event with trackName "A" and artist "B" shows "A - B". Other event
			// types are still stored in Display but leave the text unchanged.
			if (nowPlaying != null)
			{
				DisplayText.text = nowPlaying.trackName + " - " + nowPlaying.artist;
			}
			else if (message != null)
			{
				DisplayText.text = Lang.Tran(message.textId);
			}
		}
	}
}
