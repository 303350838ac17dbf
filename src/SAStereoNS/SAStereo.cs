/*
 * Runs one stereo whose sources sit behind the iSAStereoInput interface, and keeps every
 * registered UI in step with it. Start launches a coroutine that sets up the app-music input,
 * activates one input and marks the stereo ready; only then are input names shown to UIs.
 * Switching goes through DoInputChange, which prepares the new input, shows its name, optionally
 * waits, then deactivates the old input and activates the new one, with a pending switch held in
 * upcomingInput. Button presses and per-frame ticks are forwarded to the current input, and
 * display events are cached so UIs that register late get the last one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SpaceApe.Analytics;

namespace SAStereoNS
{
	public class SAStereo : MonoBehaviour {

		/// <summary>
		/// Set in Awake, so it is null before any SAStereo wakes and points to the most recent one
		/// afterwards.
		/// </summary>
		private static SAStereo instance;
		public static SAStereo Instance { get { return instance; } }

		public const string LogCh = "SAStereo";

		/// <summary>
		/// Receivers of input names, control availability, display events and playing state.
		/// </summary>
		private List<iStereoUI> stereoUIs 						= new List<iStereoUI>();
		private List<iSAStereoInput> availableInputs 			= new List<iSAStereoInput>();

		private iSAStereoInput currentInput;
		private enum eState
		{
			UNINITIALISED,
			INITIALISING,
			READY
		}
		/// <summary>
		/// Only READY exposes input names to the UI.
		/// </summary>
		private eState state = eState.UNINITIALISED;

		/// <summary>
		/// The delayed switch that is running, kept so a new switch or a power-off can stop it.
		/// </summary>
		private Coroutine changeInputCoroutine;
		/// <summary>
		/// Seconds an input's name is shown before the switch takes effect.
		/// </summary>
		private const float TIME_TO_CHANGE_INPUT = 2f;
		/// <summary>
		/// Input being switched to while a change is in progress; null otherwise.
		/// </summary>
		private iSAStereoInput upcomingInput;
		private SAStereoDisplayUpdateEventBase lastDisplayUpdate;
		/// <summary>
		/// Input restored first by ActivateAnyInput; cleared on power-off.
		/// </summary>
		private iSAStereoInput lastUsedInput;

		private void Awake()
		{
			instance = this;
		}
		// Use this for initialization
		void Start () {
			state = eState.INITIALISING;

			StartCoroutine(Create());
		}

		/// <summary>
		/// Creates a GameObject named STEREO with this component; Awake then sets the singleton and
		/// Start begins setup.
		/// </summary>
		public static SAStereo CreateInstance()
		{
			GameObject go = new GameObject("STEREO");
			return go.AddComponent<SAStereo>();
		}

		/// <summary>
		/// Each step waits for the one before. The app-music input must exist before an input can
		/// be activated, and state must be READY before names are pushed, because GetInputNameIds
		/// returns an empty list otherwise.
		/// </summary>
		private IEnumerator Create()
		{
			yield return EnsureInput<SAStereoInputAppMusic>();

			yield return ActivateAnyInput();

			state = eState.READY;

			UpdateInputsForUI();
		}

		public bool IsPlaying()
		{
			return (currentInput != null && currentInput.IsPlaying());
		}

		/// <summary>
		/// Switches with no delay to the last used input if there is one, otherwise to the first;
		/// does nothing when the list is empty.
		/// </summary>
		private IEnumerator ActivateAnyInput()
		{
			if (availableInputs.Count > 0)
			{
				if (lastUsedInput != null)
				{
					yield return DoInputChange (lastUsedInput, 0f);
				}
				else
				{
					yield return DoInputChange (availableInputs [0], 0f);
				}
			}
		}

		private void ShowOff()
		{
			UpdateUIDisplays (new SAStereoDisplayUpdateEventTextMessage () {textId = "sastereo-poweroff"});
		}

		/// <summary>
		/// Turning on only starts an input when none is current. Turning off tears down the current
		/// input, any running change and any upcoming input, then shows the power-off message.
		/// </summary>
		public void SetOn(bool on)
		{
			if (on)
			{
				if (currentInput == null)
				{
					StartCoroutine(ActivateAnyInput());
				}
			}
			else
			{
				if (currentInput != null)
				{
					if (currentInput.RemoveAfterChange())
					{
						availableInputs.Remove(currentInput);
					}
					currentInput.PrepareToDeactivate();
					currentInput.Deactivate();
					SetCurrentInput(null);
					// Cleared so the next power-on starts from the first input.
					lastUsedInput = null;
				}

				if (changeInputCoroutine != null)
				{
					StopCoroutine(changeInputCoroutine);
					changeInputCoroutine = null;
				}

				if (upcomingInput != null)
				{
					upcomingInput.PrepareToDeactivate();
					upcomingInput.Deactivate();
					upcomingInput = null;
				}
				ShowOff();
			}
		}

		private void UpdateInputsForUI()
		{
			List<string> inputNameIds = GetInputNameIds();
			for (int i = 0; i < stereoUIs.Count; ++i)
			{
				stereoUIs[i].SetInputs(inputNameIds);
			}
		}

		private List<string> GetInputNameIds()
		{
			List<string> inputNameIds = new List<string>();
			if (state == eState.READY)
			{
				for (int i = 0; i < availableInputs.Count; ++i)
				{
					inputNameIds.Add(availableInputs[i].InputNameId());
				}
			}
			return inputNameIds;
		}

		/// <summary>
		/// Duplicates are ignored. A new UI is brought up to date at once with input names,
		/// controls, the last display event, the current input and the playing state.
		/// </summary>
		public void RegisterUI(SAStereoUI stereoUI)
		{
			if (!stereoUIs.Contains(stereoUI))
			{
				stereoUIs.Add(stereoUI);

				List<string> inputNameIds = GetInputNameIds();
				stereoUI.SetInputs(inputNameIds);

				stereoUI.SetControls((currentInput != null && currentInput.SupportsControls()));

				if (lastDisplayUpdate != null)
				{
					stereoUI.UpdateDisplay(lastDisplayUpdate);
				}

				stereoUI.SetCurrentInput(currentInput);
				stereoUI.UpdatePlayingState(currentInput != null && currentInput.IsPlaying());
			}
		}

		public void DeregisterUI(SAStereoUI stereoUI)
		{
			if (stereoUIs.Contains(stereoUI))
			{
				stereoUIs.Remove(stereoUI);
			}
		}

		/// <summary>
		/// Null events are ignored; the rest are cached for UIs that register later.
		/// </summary>
		public void UpdateUIDisplays(SAStereoDisplayUpdateEventBase displayUpdateEvent)
		{
			if (displayUpdateEvent != null)
			{
				lastDisplayUpdate = displayUpdateEvent;

				for (int i = 0; i < stereoUIs.Count; ++i)
				{
					stereoUIs [i].UpdateDisplay(displayUpdateEvent);
				}
			}
		}

		/// <summary>
		/// Switches only when nothing is current or the current input fails the check, and then to
		/// the first available input that passes. Returns null when no switch is started.
		/// </summary>
		private Coroutine ChangeInput(System.Predicate<iSAStereoInput> check)
		{
			Coroutine coroutine = null;
			if (currentInput == null || !check(currentInput))
			{
				coroutine = ChangeInput(availableInputs.Find(check));
			}

			return coroutine;
		}

        /// <summary>
        /// Stops any running change so only the latest request completes. If nothing is current,
        /// music is first marked enabled in the saved preferences.
        /// </summary>
        private Coroutine ChangeInput(iSAStereoInput input)
        {
            if (changeInputCoroutine != null)
            {
                StopCoroutine(changeInputCoroutine);
                changeInputCoroutine = null;
            }
            if (currentInput == null)
            {
                PlayerPrefKeys.MusicEnabledValue = true;
            }
            changeInputCoroutine = StartCoroutine(DoInputChange(input, TIME_TO_CHANGE_INPUT));
            return changeInputCoroutine;
        }

		/// <summary>
		/// An upcoming input left by an interrupted change is shut down first. The old input is
		/// only deactivated after the wait, so it keeps going while the new name shows. An input
		/// flagged RemoveAfterChange is dropped from the list unless it is the one being switched
		/// to.
		/// </summary>
		private IEnumerator DoInputChange(iSAStereoInput input, float time = TIME_TO_CHANGE_INPUT)
		{
			if (upcomingInput != null)
			{
				upcomingInput.PrepareToDeactivate();
				upcomingInput.Deactivate();
				upcomingInput = null;
			}

			upcomingInput = input;
			upcomingInput.Prepare();

			if (currentInput != null)
			{
				currentInput.PrepareToDeactivate();
			}

			SAStereoDisplayUpdateEventBase displayEvent = new SAStereoDisplayUpdateEventTextMessage(){textId = input.InputNameId()};
			UpdateUIDisplays(displayEvent);

			if (time > 0f)
			{
				yield return new WaitForSeconds(time);
			}

			if (currentInput != null && currentInput != upcomingInput && currentInput.RemoveAfterChange())
			{
				availableInputs.Remove(currentInput);
			}

			if (currentInput != null)
			{
				currentInput.Deactivate();
			}

			SetCurrentInput(upcomingInput);

			if (currentInput != null)
			{
				currentInput.Activate();
				lastUsedInput = currentInput;
			}
			upcomingInput = null;
		}

		/// <summary>
		/// Moves the playing-state subscription from the old input to the new one. Removing before
		/// adding keeps a single subscription even when the new input is the old one.
		/// </summary>
		private void SetCurrentInput(iSAStereoInput newInput)
		{
			if (currentInput != null)
			{
				currentInput.OnPlaybackStateChanged -= HandleIsPlayingChanged;
			}

			currentInput = newInput;

			if (currentInput != null)
			{
				currentInput.OnPlaybackStateChanged -= HandleIsPlayingChanged;
				currentInput.OnPlaybackStateChanged += HandleIsPlayingChanged;
			}

			foreach (iStereoUI ui in stereoUIs)
			{
				ui.SetControls(newInput != null && newInput.SupportsControls());
				ui.SetCurrentInput(newInput);
				ui.UpdatePlayingState(newInput != null && newInput.IsPlaying());
			}
		}

		private void HandleIsPlayingChanged(bool isPlaying)
		{
			foreach (iStereoUI ui in stereoUIs)
			{
				ui.UpdatePlayingState(isPlaying);
			}
		}

		public void PlayPauseButtonPressed()
		{
			if (currentInput != null)
			{
				currentInput.PlayPauseButtonPressed();
			}
		}

		public void SkipBackButtonPressed()
		{
			if (currentInput != null)
			{
				currentInput.SkipBackButtonPressed();
			}
		}

		public void SkipNextButtonPressed()
		{
			if (currentInput != null)
			{
				currentInput.SkipNextButtonPressed();
			}
		}

		public void DisplayButtonPressed()
		{
			if (currentInput != null)
			{
				currentInput.DisplayButtonPressed();
			}
		}

		void Update()
		{
			if (currentInput != null)
			{
				currentInput.Tick(Time.deltaTime);
			}
		}

		/// <summary>
		/// Cycles from the pending input if a change is in progress, so quick repeated presses keep
		/// advancing. With three inputs and index 2 selected, (2 + 1) % 3 = 0 wraps to the first.
		/// With one input, (0 + 1) % 1 = 0 equals the selected index, so nothing changes.
		/// </summary>
		public void InputButtonPressed()
		{
			if (availableInputs.Count > 0)
			{
				if (currentInput == null)
				{
					ChangeInput(availableInputs[0]);
				}
				else
				{
					int selectedIndex = -1;
					iSAStereoInput selectedInput = upcomingInput ?? currentInput;
					if (selectedInput != null)
					{
						selectedIndex = availableInputs.IndexOf(selectedInput);
					}

					if (selectedIndex != -1)
					{
						int newIndex = (selectedIndex + 1) % availableInputs.Count;
						if (newIndex != selectedIndex)
						{
							ChangeInput(availableInputs[newIndex]);
						}
					}
					else if (availableInputs.Count > 0)
					{
						ChangeInput(availableInputs[0]);
					}
				}
			}
		}

		/// <summary>
		/// Removes every third-party input and clears the current input when it was one of them.
		/// </summary>
		private void RemoveThirdPartyInput()
		{
			availableInputs.RemoveAll(input => {
				return (input is SAStereoInputDeviceThirdParty); 
			});
			
			if (!availableInputs.Contains(currentInput))
			{
				SetCurrentInput(null);
			}
		}

		/// <summary>
		/// Creates and sets up an input of type T only if none exists; it joins the list only after
		/// its Setup coroutine finishes.
		/// </summary>
		private IEnumerator EnsureInput<T>() where T : iSAStereoInput, new()
		{
			if (!availableInputs.Exists(i => i is T))
			{	
				T input = new T();
				yield return input.Setup (this);
		
				availableInputs.Add(input);
			}
		}

		/// <summary>
		/// Reuses an existing T or sets up a new one, then switches to it with no delay; if it is
		/// already current, nothing changes.
		/// </summary>
		private IEnumerator EnsureAndChangeToInput<T>() where T : iSAStereoInput, new()
		{
			T input = (T)availableInputs.Find(i => (i is T));

			if (input != null)
			{
				if (!input.Equals(currentInput))
				{
					yield return DoInputChange (input, 0f);
				}
			}
			else
			{
				input = new T();
				yield return input.Setup (this);

				availableInputs.Add (input);
		
				yield return DoInputChange (input, 0f);	
			}
		}

		private IEnumerator HandleResume()
		{
			yield return EnsureInput<SAStereoInputAppMusic>();
			yield return null;
		}

		/// <summary>
		/// Pausing notifies every input. Resuming starts a coroutine that re-ensures the app-music
		/// input, and then notifies the inputs at once without waiting for that coroutine to
		/// finish.
		/// </summary>
		void OnApplicationPause(bool paused)
		{
			if (paused)
			{
				for (int i = 0; i < availableInputs.Count; ++i)
				{
					availableInputs[i].ApplicationPaused();
				}
			}
			else
			{
				StartCoroutine(HandleResume());

				for (int i = 0; i < availableInputs.Count; ++i)
				{
					availableInputs[i].ApplicationResumed();
				}
			}
		}
	}
}
