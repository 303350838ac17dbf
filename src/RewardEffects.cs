using System.Collections;
using com.torvinex.pangolin.config;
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
		/// <summary>
		/// Where the effect starts on screen; null for the default place.
		/// </summary>
		public RectTransform Source;

		public RewardEffectParameters(ResourceType resourceType, int amount, int bonusAmount, float delay, float duration = 0f, RectTransform source = null)
		{
			ResourceType = resourceType;
			Amount = amount;
			BonusAmount = bonusAmount;
			Delay = delay;
			Duration = duration;
			Source = source;
		}
	}

	public Coroutine AddResource(RewardEffectParameters parameters)
	{
		return StartCoroutine(PlayEffect(parameters));
	}

	/// <summary>
	/// The effect of a currency reward at the given player level; other rewards have none.
	/// </summary>
	public IEnumerator AddReward(Reward reward, int playerLevelAtTimeOfReward, bool useConfirmButton)
	{
		CurrencyReward currencyReward = reward as CurrencyReward;
		if (currencyReward != null && currencyReward.Currency != null)
		{
			int amount = RewardUtil.GetModifiedCurrencyAmount(currencyReward.Currency, playerLevelAtTimeOfReward);
			yield return AddResource(new RewardEffectParameters(currencyReward.Currency.type, amount, 0, 0f));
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
