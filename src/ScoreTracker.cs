using System;
using System.Globalization;

/// <summary>
/// The race score, kept in its parts: distance, kills and bonuses.
/// </summary>
public class ScoreTracker : ITickable
{
	private GameSessionModel GameSession;

	public long DistanceScore { get; private set; }
	public long KillScore { get; private set; }
	public long BonusScore { get; private set; }

	public long TotalScore
	{
		get { return DistanceScore + KillScore + BonusScore; }
	}

	public void Init(GameSessionModel gameSession)
	{
		GameSession = gameSession;
	}

	/// <summary>
	/// How distance, kills and bonuses turn into points is the race's scoring rule.
	/// </summary>
	public void Tick(float deltaTime)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The score with thousands separators; from a million up it is shortened to millions or
	/// billions with one decimal, e.g. 1,234,567 reads "1.2M".
	/// </summary>
	public static string GetCommaShortenedScore(long score)
	{
		if (score >= 1000000000L)
		{
			return (score / 1000000000.0).ToString("0.#", CultureInfo.InvariantCulture) + "B";
		}
		if (score >= 1000000L)
		{
			return (score / 1000000.0).ToString("0.#", CultureInfo.InvariantCulture) + "M";
		}
		return StringUtils.AddCommasToLong(score);
	}
}
