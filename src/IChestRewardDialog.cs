using com.torvinex.pangolin.config;

/// <summary>
/// A dialog that shows the rewards of an opened chest.
/// </summary>
public interface IChestRewardDialog
{
	void Show(ChestTemplate chest, Reward[] rewards, int playerLevelAtTimeOfReward, bool useConfirmButton);
}
