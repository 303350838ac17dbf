/*
 * Claims rewards on the game service while applying them to the local profile right away. Create
 * snapshots the profile, then PopulateRequest applies the rewards locally and sends the updated
 * profile with the reward ids. A response fires ServerRewardClaimCompleteEvent with the rewards
 * the server did not mark as failed. An error restores the snapshot and fires the same event with
 * null rewards. Rewards and the snapshot are persisted, but userInitiated is not, so a reloaded
 * command reports false.
 */
using System;

using com.torvinex.pangolin.commands;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using com.torvinex.rpc;
using raksha;

public class ConsumeRewardsCommand : AbstractPersistedGameServiceRpc<ConsumeRewardsReq, ConsumeRewardsResp, PersistedConsumeRewards>
{
	private Reward[] rewards;
	private bool userInitiated;
	
	UserProfileTO backupProfile;

	public ConsumeRewardsCommand() { }

	private ConsumeRewardsCommand(Reward[] rewards, UserProfileTO backupProfile)
	{
		this.rewards = rewards;
		this.backupProfile = backupProfile;
	}

	public override RpcType RpcEnumType { get { return RpcType.ConsumeRewards; } }
	
	public static ConsumeRewardsCommand Create(Reward[] rewards, bool userInitiated)
	{
		PlayerProfile profile = App.Instance.Profile;

		UserProfileTO profileSnapshot = profile.PopulateToTO();
		// Round-trips the snapshot through bytes, so it shares no objects with the profile that
		// ApplyServerRewards changes later.
		profileSnapshot = ProtoItem.FromBytes<UserProfileTO>(profileSnapshot.ToBytes());

		return new ConsumeRewardsCommand(rewards,
		                                                           profileSnapshot) { userInitiated = userInitiated };
	}

	protected override void PopulateRequest(ConsumeRewardsReq request)
	{
		PlayerProfile profile = App.Instance.Profile;

		// Optimistically apply rewards
		//
		// We want to apply server rewards before sending UserProfile
		// so we don't overwite the server rewards during the copy operation
		profile.ApplyServerRewards(rewards);
        // Populate request
		request.userProfile = profile.PopulateToTO();
        request.rewardIds = Array.ConvertAll<Reward, string>(rewards, r => r.Id);
	}

	protected override void HandleResponse(ConsumeRewardsResp response)
	{
        // Example: for rewards A, B and C, a result marking B Failed leaves A and C; a reward with
        // no result entry counts as successful.
        Reward[] successfulRewards = ArrayUtils.FindAll(rewards,
                                                        (r) => !DidRewardFail(r, response.results));
        
        App.Instance.Profile.EventBus.Fire(new ServerRewardClaimCompleteEvent() { Rewards = successfulRewards, UserInitiated = userInitiated });
	}

	private static bool DidRewardFail(Reward reward, ConsumeRewardResult[] consumeRewardResults)
	{
        return ArrayUtils.Exists(consumeRewardResults, (rr) => rr.rewardId == reward.Id && rr.result == ConsumeRewardResultStatus.Failed);
	}

	/// <summary>
	/// The base retry answer is kept and returned, and the backup is restored after the base call,
	/// so the optimistic rewards are rolled back whatever the base decided.
	/// </summary>
	public override bool ReceivedError(RpcError error)
	{
		bool standardRetry = base.ReceivedError(error);

		if (backupProfile != null)
		{
			Logger.WarnCh("reward", "Restoring player from backup", backupProfile);
			App.Instance.Profile.PopulateFromTO(backupProfile);
		}

        // Rewards is null here, unlike the filtered array sent on the success path.
        App.Instance.Profile.EventBus.Fire(new ServerRewardClaimCompleteEvent() { Rewards = null, UserInitiated = userInitiated });

		return standardRetry;
	}

	public override NetworkRequestSupercedability IsSupercededBy(IPersistedNetworkRequest subsequent)
	{
		return NetworkRequestSupercedability.CannotGoFurtherBack;
	}
    
	protected override void Load(PersistedConsumeRewards item)
	{
		this.rewards = item.rewards;
		this.backupProfile = item.backupProfile;
	}
    
	public override PersistedConsumeRewards SaveImpl()
	{
		return new PersistedConsumeRewards()
		{
			rewards = this.rewards,
			backupProfile = this.backupProfile,
		};
	}

	public override bool DoesSendProfile() { return true; }
}
