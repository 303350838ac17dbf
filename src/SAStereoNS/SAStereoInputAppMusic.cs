using System;
using System.Collections;

namespace SAStereoNS
{
	/// <summary>
	/// The game's own music, from the stations in the app music asset.
	/// </summary>
	public class SAStereoInputAppMusic : iSAStereoInput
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
