using System.Collections.Generic;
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

	private readonly List<RoadChunkModel> Chunks = new List<RoadChunkModel>();
	private int ZoneIndex;

	/// <summary>
	/// The race starts in the session's start zone, else the first zone of the config, with the
	/// screen covered by its road.
	/// </summary>
	public void Init(GameSessionModel gameSession, IPangolinCoroutineRunner coroutineRunner)
	{
		GameSession = gameSession;
		ZoneIndex = System.Math.Max(0, System.Array.IndexOf(GameConfigHandler.Instance.Data.ZoneDatabase, GameSession.ActiveZoneTemplate));
		GameSession.ActiveZoneTemplate = GameConfigHandler.Instance.Data.ZoneDatabase[ZoneIndex];
		LayRoad();
	}

	/// <summary>
	/// The road moves down the screen at the active vehicle's speed. A chunk whose far end drops
	/// below the screen is passed and a new one is laid on top. Each whole step of NextZoneTraveller
	/// moves on to the next zone of the config, while there is one.
	/// </summary>
	public void Tick(float deltaTime)
	{
		int zoneIndex = System.Math.Min((int)GameSession.NextZoneTraveller, GameConfigHandler.Instance.Data.ZoneDatabase.Length - 1);
		if (zoneIndex > ZoneIndex)
		{
			ZoneIndex = zoneIndex;
			GameSession.ActiveZoneTemplate = GameConfigHandler.Instance.Data.ZoneDatabase[zoneIndex];
			OnZoneChanged.Fire(GameSession.ActiveZoneTemplate, ZoneNotifyTypes.Vehicle);
		}

		float scroll = GameSession.ActiveVehicle == null ? 0f : GameSession.ActiveVehicle.FinalMoveSpeed * GameSession.FinalDifficultyModifier * deltaTime;
		for (int i = 0; i < Chunks.Count; i++)
		{
			Chunks[i].Distance -= scroll;
		}
		while (Chunks.Count > 0 && Chunks[0].Distance + Chunks[0].Length < 0f)
		{
			RoadChunkModel passed = Chunks[0];
			Chunks.RemoveAt(0);
			OnRoadChunkPassed.Fire(passed);
			GameSession.OnRoadChunkDestroyed.Fire(passed);
		}
		LayRoad();
	}

	/// <summary>
	/// Adds weighted random chunks of the active zone on top of the road until it reaches past the
	/// top of the screen.
	/// </summary>
	private void LayRoad()
	{
		RoadChunkTemplate[] templates = GameConfigHandler.Instance.Data.RoadChunkDatabase;
		float top = Chunks.Count == 0 ? 0f : Chunks[Chunks.Count - 1].Distance + Chunks[Chunks.Count - 1].Length;
		while (top <= GameConstants.VirtualScreenHeight)
		{
			RoadChunkTemplate template = GameSessionModel.SelectWeighted(templates.Length, i => templates[i].weighting, i => templates[i]);
			if (template == null || template.length <= 0)
			{
				return;
			}
			RoadChunkModel chunk = new RoadChunkModel { Zone = GameSession.ActiveZoneTemplate, Template = template, Distance = top };
			Chunks.Add(chunk);
			GameSession.OnRoadChunkCreated.Fire(chunk);
			top += chunk.Length;
		}
	}
}
