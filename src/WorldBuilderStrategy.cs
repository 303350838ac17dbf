using System;
using com.torvinex.pangolin.config;

/// <summary>
/// Lays the road ahead of the player chunk by chunk and moves the race from zone to zone.
/// </summary>
public class WorldBuilderStrategy : ITickable
{
	/// <summary>
	/// Who caused a zone change: the player's vehicle reaching it, an obstacle (portal) sending the
	/// player there, or a portal zone being switched on.
	/// </summary>
	public enum ZoneNotifyTypes
	{
		Vehicle,
		Obstacle,
		PortalZoneActivated
	}

	public readonly Command<RoadChunkModel> OnRoadChunkPassed = new Command<RoadChunkModel>();
	public readonly Command<ZoneTemplate, ZoneNotifyTypes> OnZoneChanged = new Command<ZoneTemplate, ZoneNotifyTypes>();

	private GameSessionModel GameSession;
	private IPangolinCoroutineRunner CoroutineRunner;

	/// <summary>
	/// Choosing the starting zone and laying the first chunks is the race's world rule.
	/// </summary>
	public void Init(GameSessionModel gameSession, IPangolinCoroutineRunner coroutineRunner)
	{
		GameSession = gameSession;
		CoroutineRunner = coroutineRunner;
		throw new NotImplementedException();
	}

	public void Tick(float deltaTime)
	{
		throw new NotImplementedException();
	}
}
