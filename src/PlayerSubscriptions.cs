using System;
using System.Collections.Generic;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

/// <summary>
/// The player's subscriptions. An active subscription (no expiry, or expiry still ahead in server
/// time) grants its config's period chest once per redeem period.
/// </summary>
public class PlayerSubscriptions : IProfileComponent
{
	readonly PlayerProfile profile;
	readonly List<CurrentSubscription> subscriptions = new List<CurrentSubscription>();

	public PlayerSubscriptions(PlayerProfile profile)
	{
		this.profile = profile;
	}

	public void Dispose()
	{
	}

	public void PopulateFromTO(UserProfileTO userProfile)
	{
		subscriptions.Clear();
		subscriptions.AddRange(userProfile.CurrentSubscriptions);
	}

	public void PopulateToTO(UserProfileTO userProfile)
	{
		userProfile.CurrentSubscriptions = subscriptions.ToArray();
	}

	/// <summary>
	/// A reward for an order already held updates that subscription's dates.
	/// </summary>
	public void AddSubscription(SubscriptionReward reward)
	{
		CurrentSubscription subscription = string.IsNullOrEmpty(reward.orderId) ? null : subscriptions.Find(s => s.orderId == reward.orderId);
		if (subscription == null)
		{
			subscription = new CurrentSubscription { orderId = reward.orderId };
			subscriptions.Add(subscription);
		}

		subscription.subscriptionConfig_id = reward.subscriptionConfig_id;
		subscription.subscriptionStartTimestamp = reward.subscriptionStartTimestamp;
		subscription.subscriptionExpiryTimestamp = reward.subscriptionExpiryTimestamp;
		profile.MarkDirty();
	}

	public bool IsSubscriptionConfigActive(string subscriptionConfigId)
	{
		long nowMs = NowMs();
		return subscriptions.Exists(s => s.subscriptionConfig_id == subscriptionConfigId && IsActive(s, nowMs));
	}

	public bool DoesSubscriptionExist(string orderId)
	{
		return subscriptions.Exists(s => s.orderId == orderId);
	}

	public void RemoveSubscriptions(Predicate<CurrentSubscription> match)
	{
		if (subscriptions.RemoveAll(match) > 0)
		{
			profile.MarkDirty();
		}
	}

	/// <summary>
	/// Awards the period chest of every active subscription whose redeem period has passed since
	/// its last claim.
	/// </summary>
	public void TryClaimAnyReward()
	{
		long nowMs = NowMs();
		foreach (CurrentSubscription subscription in subscriptions.ToArray())
		{
			if (!IsActive(subscription, nowMs))
			{
				continue;
			}

			SubscriptionConfig config = GameConfigHandler.Instance.Data.GetSubscriptionConfigById(subscription.subscriptionConfig_id);
			if (config == null || config.periodChest == null)
			{
				continue;
			}

			if (nowMs - subscription.lastRedeemTimestamp >= config.redeemPeriod * 1000L)
			{
				subscription.lastRedeemTimestamp = nowMs;
				profile.AwardChest(config.periodChest, "Subscription");
				profile.MarkDirty();
			}
		}
	}

	static bool IsActive(CurrentSubscription subscription, long nowMs)
	{
		return subscription.subscriptionExpiryTimestamp == 0L || subscription.subscriptionExpiryTimestamp > nowMs;
	}

	static long NowMs()
	{
		return DateUtils.DateTimeToUnixMs(ServerTime.Instance.GetCurrentTime());
	}
}
