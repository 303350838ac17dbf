using com.torvinex.pangolin.config;

/// <summary>
/// Counts what the player already owns of a chest's rewards.
/// </summary>
public interface IRewardCounter
{
	int GetNumberOfChestItemsConsumed(ChestTemplate chest);
	bool CanConsumeChest(ChestTemplate chest);
	bool CouldApplyReward(Reward reward);
	int GetNumRewards(Reward reward);
}
