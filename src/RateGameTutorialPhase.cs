/*
 * Runs a tutorial step that asks whether the player enjoys the game. On iPhone with the
 * RateGameInstant flag, it tries the native prompt first and closes at once if that returns
 * nonzero. Otherwise it shows the question. Yes opens RateGameDialog in positive mode (on iPhone
 * only when the native call returns 0), and No opens it in negative mode.
 */
using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.UI;

public class RateGameTutorialPhase : TutorialPhaseDialog
{
	public Text Bubble;

	public override void Init(OnboardingFlowTemplate flow, TutorialPhaseTemplate phase, bool save)
    {
	    if (FeatureFlags.RateGameInstant && Application.platform == RuntimePlatform.IPhonePlayer && RateGameDialog.SpaceApe_TryRateGameDialog() != 0)
	    {
		    Close();
		    return;
	    }

        base.Init(flow, phase, save);
		Bubble.text = Lang.Tran("rate-game-1", "PlayerName", App.Instance.Profile.Name, "Hey [PlayerName], are you enjoying playing Fastlane?");
	}

	public void OnYes()
	{
		// This step closes before the follow-up dialog is added.
		Close();

	    if (Application.platform == RuntimePlatform.IPhonePlayer)
	    {
		    if (RateGameDialog.SpaceApe_TryRateGameDialog() == 0)
		    {
			    DoRateGameDialog(true);
		    }
	    }
	    else
	    {
		    DoRateGameDialog(true);
	    }
	}

	public void OnNo()
	{
		Close();

		DoRateGameDialog(false);
	}

	private void DoRateGameDialog(bool isGoodCandidateToRate)
	{
		// The prefab is loaded from Resources and added to the root UI, then activated with the
		// chosen mode.
		var dialog  = this.RootUI.AddDialogPrefab(Resources.Load<RateGameDialog>("UIPrefabs/RateGameDialog"));
		dialog.Activate(isGoodCandidateToRate);
	}
}
