/*
 * A view that the stereo pushes its state into: the input list, the controls flag, the current
 * input, the playing state and display updates.
 */
using System.Collections.Generic;

namespace SAStereoNS
{
	/// <summary>
	/// A view of the stereo.
	/// </summary>
	public interface iStereoUI
	{
		void SetInputs(List<string> inputNameIds);
		void SetControls(bool enabled);
		void SetCurrentInput(iSAStereoInput input);
		void UpdatePlayingState(bool isPlaying);
		void UpdateDisplay(SAStereoDisplayUpdateEventBase displayUpdateEvent);
	}
}
