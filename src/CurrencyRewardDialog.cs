/*
 * Shows a chest reward dialog: it displays the opened chest and plays its steps through its own
 * SequenceRunner on the app coroutine runner. The steps run in order: wait for the open
 * transition, add each reward to the overlay, then, if autoClose is set, wait and close. Show
 * records whether the resources view was visible and forces it on, and Close restores that earlier
 * visibility.
 */
using com.torvinex.pangolin.config;
using System.Collections;
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Shows a dialog communicating the reward for a chest.
/// </summary>
public class CurrencyRewardDialog : BaseDialog, IChestRewardDialog
{
	public Image OpenChest;
	[SerializeField]
	float CloseDelay = 0.45f;
	[SerializeField]
	bool autoClose = true;
	[SerializeField]
	RewardEffects rewardOverlay;

    private bool isResourcesViewActive = false;

    public readonly SequenceRunner SequenceRunner = new SequenceRunner();

	IEnumerator CloseSequence()
	{
		while (IsTransitionActive())
		{
			yield return null;
		}

		yield return new WaitForSeconds(CloseDelay);
		Close();
	}

    public override void Close()
    {
        base.Close();

        App.Instance.ResourcesView.SetActive(isResourcesViewActive);
    }

	public void Show(ChestTemplate chest, Reward[] rewards, int playerLevelAtTimeOfReward, bool useConfirmButton)
	{
		isResourcesViewActive = App.Instance.ResourcesView.activeSelf;

        App.Instance.ResourcesView.SetActive(true);

		ResourceCache.LoadSpriteIntoImage(chest.ChestOpenSprite, OpenChest);

		SequenceRunner.QueueAppend(WaitForTransitionEnded);

		// Without an overlay, no reward steps are queued and only the waits run.
		if (rewardOverlay)
		{
			foreach (Reward reward in rewards)
			{
				SequenceRunner.QueueAppend<Reward, int, bool>(rewardOverlay.AddReward, reward, playerLevelAtTimeOfReward, useConfirmButton);
			}
		}

		if (autoClose)
		{
			SequenceRunner.QueueAppend(CloseSequence);
		}

		SequenceRunner.Activate(App.Instance.CoroutineRunner);
	}

	IEnumerator WaitForTransitionEnded()
	{
		while (IsTransitionActive())
		{
			yield return null;
		}
	}
}
