using System;
using System.Collections;

namespace SAStereoNS
{
	/// <summary>
	/// A music source the stereo can switch to.
	/// </summary>
	public interface iSAStereoInput
	{
		event Action<bool> OnPlaybackStateChanged;

		IEnumerator Setup(SAStereo stereo);
		string InputNameId();
		bool SupportsControls();
		bool IsPlaying();
		/// <summary>
		/// Whether the input leaves the list of inputs once another replaces it.
		/// </summary>
		bool RemoveAfterChange();

		void Prepare();
		void Activate();
		void PrepareToDeactivate();
		void Deactivate();
		void Tick(float deltaTime);

		void PlayPauseButtonPressed();
		void SkipBackButtonPressed();
		void SkipNextButtonPressed();
		void DisplayButtonPressed();

		void ApplicationPaused();
		void ApplicationResumed();
	}
}
