using com.torvinex.pangolin.config;

/// <summary>
/// A dialog that shows one phase of an onboarding flow.
/// </summary>
public class TutorialPhaseDialog : BaseDialog
{
	public OnboardingFlowTemplate Flow { get; private set; }
	public TutorialPhaseTemplate Phase { get; private set; }

	/// <summary>
	/// Whether finishing this phase is a checkpoint that saves the profile.
	/// </summary>
	public bool Save { get; private set; }

	public virtual void Init(OnboardingFlowTemplate flow, TutorialPhaseTemplate phase, bool save)
	{
		Flow = flow;
		Phase = phase;
		Save = save;
	}
}
