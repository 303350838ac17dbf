/// <summary>
/// The two kinds of video ad the game can show.
/// </summary>
public enum AdsType
{
	RewardedVideo,
	Interstitial,
}
