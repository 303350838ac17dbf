using System.Collections;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using UnityEngine;

/// <summary>
/// Shows the rewards of chests awarded outside a race, one dialog after another in the app's
/// sequence. During a race the race's own screens show them.
/// </summary>
public class RewardHandler
{
	private App app;

	public void Init(App app)
	{
		this.app = app;
		app.ProfileUtil.CurrentProfileBus.AddListener<ChestAwardingEvent>(OnChestAwarding);
	}

	private void OnChestAwarding(ChestAwardingEvent e)
	{
		if (app.IsGameActive || e.Rewards == null || e.Rewards.Length == 0)
		{
			return;
		}
		app.SequenceRunner.QueueAppend<ChestTemplate, Reward[], int, bool>(OpenChestRewardDialog_Sequence, e.ChestTemplate, e.Rewards, app.Profile.Resources.Level, !e.UserInitiated);
	}

	/// <summary>
	/// Shows the reward dialog for the chest and waits until it is closed.
	/// </summary>
	public static IEnumerator OpenChestRewardDialog_Sequence(ChestTemplate chest, Reward[] rewards, int playerLevelAtTimeOfReward, bool useConfirmButton)
	{
		CurrencyRewardDialog dialog = App.Instance.RootUI.AddDialogPrefab(Resources.Load<CurrencyRewardDialog>("UIPrefabs/CurrencyRewardDialog"));
		dialog.Show(chest, rewards, playerLevelAtTimeOfReward, useConfirmButton);
		while (!dialog.IsClosed)
		{
			yield return null;
		}
	}
}
