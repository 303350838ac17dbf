using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	/// <summary>
	/// A tutorial phase of an onboarding flow is due; Save marks a checkpoint.
	/// </summary>
	public class TutorialPhaseEvent
	{
		public OnboardingFlowTemplate OnboardingFlowTemplate;
		public TutorialPhaseTemplate TutorialPhaseTemplate;
		public bool Save;
	}
}
