using com.torvinex.pangolin.config;
using UnityEngine.UI;

/// <summary>
/// The last results panel: the race's final score and the player's best (HighScore, which the
/// race has already updated). It has nothing to play through, so it completes once filled in.
/// </summary>
public class ScoreResults : BaseResults
{
	public Text Score;
	public Text BestScore;

	public override void Activate(bool playOut = true)
	{
		base.Activate(playOut);
		Score.text = StringUtils.AddCommasToLong(GameSession.TotalScore);
		BestScore.text = StringUtils.AddCommasToLong(GameSession.Player.Stats.Get(StatType.HighScore, StatScopeType.Global));
		Complete();
	}
}
