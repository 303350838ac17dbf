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
		GameSession.OnVehicleDestroyed.AddListener(OnVehicleDestroyed);
		GameSession.OnObstacleDestroyed.AddListener(OnObstacleDestroyed);
	}

	/// <summary>
	/// One point per unit of distance travelled. Kills add the points value of each enemy vehicle
	/// times the active vehicle's score modifier (as the vehicle's score pop-up shows it); destroyed
	/// obstacles add theirs as bonus.
	/// </summary>
	public void Tick(float deltaTime)
	{
		DistanceScore = (long)GameSession.DistanceTravelled;
	}

	private void OnVehicleDestroyed(VehicleModel vehicle)
	{
		if (vehicle.Team == Teams.Enemy && !vehicle.Health.IsAlive)
		{
			KillScore += (long)(vehicle.Template.pointsValue * GameSession.ActiveVehicle.Buffs.ScoreModifier);
		}
	}

	private void OnObstacleDestroyed(ObstacleModel obstacle)
	{
		if (!obstacle.Health.IsAlive)
		{
			BonusScore += obstacle.Definition.pointsValue;
		}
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
