using System;
using System.Collections;
using SAAppleMusic_Unity;

namespace SAStereoNS
{
	/// <summary>
	/// Music from another player app on the device. The game cannot steer that app, so the input
	/// has no controls; leaving it stops the other app's audio.
	/// </summary>
	public class SAStereoInputDeviceThirdParty : iSAStereoInput
	{
		public event Action<bool> OnPlaybackStateChanged;

		private bool wasPlaying;

		public IEnumerator Setup(SAStereo stereo)
		{
			wasPlaying = IsPlaying();
			yield break;
		}

		public string InputNameId()
		{
			return "sastereo-input-device";
		}

		public bool SupportsControls()
		{
			return false;
		}

		public bool IsPlaying()
		{
			return SAAppleMusic.GetDeviceMusicState() != eDeviceMusicState.NOT_PLAYING;
		}

		/// <summary>
		/// The other app's music is stopped when the stereo leaves it, so the input goes too.
		/// </summary>
		public bool RemoveAfterChange()
		{
			return true;
		}

		public void Prepare()
		{
		}

		public void Activate()
		{
		}

		public void PrepareToDeactivate()
		{
		}

		public void Deactivate()
		{
			SAAppleMusic.StopThirdPartyAudio();
		}

		/// <summary>
		/// The other app tells nothing, so its state is read every frame and a change reported.
		/// </summary>
		public void Tick(float deltaTime)
		{
			bool playing = IsPlaying();
			if (playing != wasPlaying)
			{
				wasPlaying = playing;
				if (OnPlaybackStateChanged != null)
				{
					OnPlaybackStateChanged(playing);
				}
			}
		}

		public void PlayPauseButtonPressed()
		{
		}

		public void SkipBackButtonPressed()
		{
		}

		public void SkipNextButtonPressed()
		{
		}

		public void DisplayButtonPressed()
		{
		}

		public void ApplicationPaused()
		{
		}

		public void ApplicationResumed()
		{
		}
	}
}
