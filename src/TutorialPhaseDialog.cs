using com.torvinex.pangolin.config;

/// <summary>
/// A dialog that shows one phase of an onboarding flow.
/// </summary>
public class TutorialPhaseDialog : BaseDialog
{
	public virtual void Init(OnboardingFlowTemplate flow, TutorialPhaseTemplate phase, bool save)
	{
	}
}
