using System.Collections;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using UnityEngine;

/// <summary>
/// Plays the effects of resources being awarded. An effect takes its delay plus its duration.
/// </summary>
public class RewardEffects : MonoBehaviour
{
	public class RewardEffectParameters
	{
		public ResourceType ResourceType;
		public int Amount;
		public int BonusAmount;
		public float Delay;
		public float Duration;

		public RewardEffectParameters(ResourceType resourceType, int amount, int bonusAmount, float delay, float duration = 0f, RectTransform source = null)
		{
			ResourceType = resourceType;
			Amount = amount;
			BonusAmount = bonusAmount;
			Delay = delay;
			Duration = duration;
		}
	}

	public Coroutine AddResource(RewardEffectParameters parameters)
	{
		return StartCoroutine(PlayEffect(parameters));
	}

	/// <summary>
	/// The effect of a currency reward at the given player level, or the dialog of a drone reward;
	/// other rewards have none.
	/// </summary>
	public IEnumerator AddReward(Reward reward, int playerLevelAtTimeOfReward, bool useConfirmButton)
	{
		CurrencyReward currencyReward = reward as CurrencyReward;
		if (currencyReward != null && currencyReward.Currency != null)
		{
			int amount = RewardUtil.GetModifiedCurrencyAmount(currencyReward.Currency, playerLevelAtTimeOfReward);
			yield return AddResource(new RewardEffectParameters(currencyReward.Currency.type, amount, 0, 0f));
		}

		// A drone reward is already in the garage when it is shown: one star is a new drone, more a
		// rank-up. The dialog stays until the player closes it.
		DroneReward droneReward = reward as DroneReward;
		if (droneReward != null && droneReward.Drone != null)
		{
			DroneProfileTO owned = GameConfigHandler.Instance.GetDroneIfOwned(App.Instance.Profile.Garage, droneReward.Drone);
			int stars = owned == null || owned.Upgrades.Length == 0 ? 0 : owned.Upgrades[0].stars;
			DroneUnlockedDialog dialog = App.Instance.RootUI.AddDialogPrefab(Resources.Load<DroneUnlockedDialog>("UIPrefabs/DroneUnlockedDialog"));
			dialog.Set(droneReward.Drone, stars > 1 ? DroneUnlockedDialog.UnlockTypes.RankedUp : DroneUnlockedDialog.UnlockTypes.Unlocked, stars);
			while (!dialog.IsClosed)
			{
				yield return null;
			}
		}
	}

	public void StopAllActiveEffects()
	{
		StopAllCoroutines();
	}

	private IEnumerator PlayEffect(RewardEffectParameters parameters)
	{
		yield return new WaitForSeconds(parameters.Delay + parameters.Duration);
	}
}
