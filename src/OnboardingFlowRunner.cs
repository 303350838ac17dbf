using System;
using System.Collections;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using UnityEngine;

/// <summary>
/// Carries out the onboarding flows App starts: each TutorialPhaseEvent queues its phase on App's
/// TutorialSequenceRunner, which shows the phase's dialogs one after another. The flow's last phase
/// marks the flow completed; a checkpoint phase saves the profile. Sits on the RootUI prefab, so it
/// listens from before the profile exists.
/// </summary>
public class OnboardingFlowRunner : MonoBehaviour
{
	private com.torvinex.eventbus.EventBus bus;

	void Awake()
	{
		App.ProfileUtilInitialized += Listen;
	}

	void OnDestroy()
	{
		App.ProfileUtilInitialized -= Listen;
		if (bus != null)
		{
			bus.RemoveListener<TutorialPhaseEvent>(OnTutorialPhase);
			bus = null;
		}
	}

	private void Listen()
	{
		bus = App.Instance.ProfileUtil.CurrentProfileBus;
		bus.AddListener<TutorialPhaseEvent>(OnTutorialPhase);
	}

	private void OnTutorialPhase(TutorialPhaseEvent evt)
	{
		App.Instance.TutorialSequenceRunner.QueueAppend(RunPhase, evt);
	}

	private static IEnumerator RunPhase(TutorialPhaseEvent evt)
	{
		OnboardingFlowTemplate flow = evt.OnboardingFlowTemplate;
		TutorialPhaseTemplate phase = evt.TutorialPhaseTemplate;
		int index = Array.IndexOf(flow.tutorialPhases, phase);
		PangolinAnalytics.TrackTutorial(flow.id, index, phase.id);

		foreach (TutorialPhaseAction action in phase.actions)
		{
			OpenDialogAction openDialog = action as OpenDialogAction;
			if (openDialog == null)
			{
				continue;
			}
			TutorialPhaseDialog dialog = App.Instance.RootUI.AddDialogPrefab(Resources.Load<TutorialPhaseDialog>(openDialog.dialog));
			dialog.Init(flow, phase, evt.Save);
			while (!dialog.IsClosed)
			{
				yield return null;
			}
		}

		if (index == flow.tutorialPhases.Length - 1)
		{
			App.Instance.Profile.CompleteOnboardingFlow(flow);
		}
		if (evt.Save)
		{
			App.Instance.Profile.MarkDirty(true, true);
		}
	}
}
