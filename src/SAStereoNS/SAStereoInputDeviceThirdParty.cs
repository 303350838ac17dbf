using System;
using System.Collections;

namespace SAStereoNS
{
	/// <summary>
	/// Music from another player app on the device.
	/// </summary>
	public class SAStereoInputDeviceThirdParty : iSAStereoInput
	{
		public event Action<bool> OnPlaybackStateChanged;

		public IEnumerator Setup(SAStereo stereo)
		{
			throw new NotImplementedException();
		}

		public string InputNameId()
		{
			throw new NotImplementedException();
		}

		public bool SupportsControls()
		{
			throw new NotImplementedException();
		}

		public bool IsPlaying()
		{
			throw new NotImplementedException();
		}

		public bool RemoveAfterChange()
		{
			throw new NotImplementedException();
		}

		public void Prepare()
		{
			throw new NotImplementedException();
		}

		public void Activate()
		{
			throw new NotImplementedException();
		}

		public void PrepareToDeactivate()
		{
			throw new NotImplementedException();
		}

		public void Deactivate()
		{
			throw new NotImplementedException();
		}

		public void Tick(float deltaTime)
		{
			throw new NotImplementedException();
		}

		public void PlayPauseButtonPressed()
		{
			throw new NotImplementedException();
		}

		public void SkipBackButtonPressed()
		{
			throw new NotImplementedException();
		}

		public void SkipNextButtonPressed()
		{
			throw new NotImplementedException();
		}

		public void DisplayButtonPressed()
		{
			throw new NotImplementedException();
		}

		public void ApplicationPaused()
		{
			throw new NotImplementedException();
		}

		public void ApplicationResumed()
		{
			throw new NotImplementedException();
		}
	}
}
