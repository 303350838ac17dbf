using System.Collections.Generic;
using UnityEngine;

namespace SAStereoNS
{
	/// <summary>
	/// The stereo's on-screen panel. Registers with the stereo while enabled and keeps what the
	/// stereo tells it to show.
	/// </summary>
	public class SAStereoUI : MonoBehaviour, iStereoUI
	{
		public List<string> InputNameIds { get; private set; }
		public bool ControlsEnabled { get; private set; }
		public iSAStereoInput CurrentInput { get; private set; }
		public bool IsPlaying { get; private set; }
		public SAStereoDisplayUpdateEventBase Display { get; private set; }

		protected void OnEnable()
		{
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
		}
	}
}
