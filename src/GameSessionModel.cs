using System;
using System.Collections.Generic;
using com.torvinex.eventbus;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// State of one race: its phase, the entities on the road, the spawn and difficulty counters and
/// the signals the views and HUDs listen to.
/// </summary>
public class GameSessionModel
{
	public enum GameState
	{
		Invalid,
		Starting,
		Playing,
		StageComplete,
		Continue,
		Missions,
		Intersitial,
		Finished
	}

	public enum SpawnStates
	{
		None,
		ObstaclePending,
		ObstacleSpawning,
		BossPending,
		BossSpawning
	}

	public enum ContinueRaceResult
	{
		Success,
		CannotAfford
	}

	public class RivalBeaten
	{
		public LeagueRoomEntryModel EntryModel;
		public int XP;
	}

	#region Events

	public readonly Command<RoadChunkModel> OnRoadChunkCreated = new Command<RoadChunkModel>();
	public readonly Command<RoadChunkModel> OnRoadChunkDestroyed = new Command<RoadChunkModel>();
	public readonly Command<RoadChunkModel> OnRoadOverlayCreated = new Command<RoadChunkModel>();
	public readonly Command<RoadChunkModel> OnRoadOverlayDestroyed = new Command<RoadChunkModel>();
	public readonly Command<VehicleModel> OnVehicleCreated = new Command<VehicleModel>();
	public readonly Command<VehicleModel> OnVehicleDestroyed = new Command<VehicleModel>();
	public readonly Command<DroneModel> OnDroneCreated = new Command<DroneModel>();
	public readonly Command<DroneModel> OnDroneDestroyed = new Command<DroneModel>();
	public readonly Command<ProjectileModel> OnProjectileCreated = new Command<ProjectileModel>();
	public readonly Command<ProjectileModel> OnProjectileDestroyed = new Command<ProjectileModel>();
	public readonly Command<PickupModel> OnPickupCreated = new Command<PickupModel>();
	public readonly Command<PickupModel> OnPickupDestroyed = new Command<PickupModel>();
	public readonly Command<ObstacleModel> OnObstacleCreated = new Command<ObstacleModel>();
	public readonly Command<ObstacleModel> OnObstacleDestroyed = new Command<ObstacleModel>();
	public readonly Command<GameState> OnStateChanged = new Command<GameState>();
	public readonly Command<VehicleModel> OnPlayerSpawned = new Command<VehicleModel>();
	public readonly Command<VehicleModel> OnTransformationSpawned = new Command<VehicleModel>();
	public readonly Command<VehicleModel> OnBossSpawned = new Command<VehicleModel>();
	public readonly Command<VehicleModel> OnBossDefeated = new Command<VehicleModel>();
	public readonly Command OnScreenFlash = new Command();

	#endregion

	private GameState _state = GameState.Invalid;
	private readonly PlayerBuffTemplate[] PlayerBuffTemplates;
	private readonly App.RaceSettingOverrides RaceSettingOverride;

	public GameSessionModel(PlayerProfile player, PlayerBuffTemplate[] playerBuffTemplates, App.RaceSettingOverrides raceSettingOverride)
	{
		Player = player;
		PlayerBuffTemplates = playerBuffTemplates;
		RaceSettingOverride = raceSettingOverride;
		SessionResources = new ResourcesCollection(new EventBus());
		LeagueRoom = App.Instance.Network.LeagueRoom;
		RaceID = Guid.NewGuid().ToString();
	}

	public PlayerProfile Player { get; private set; }
	public ResourcesCollection SessionResources { get; private set; }
	public LeagueRoomModel LeagueRoom { get; private set; }
	public string RaceID { get; private set; }

	public IInputController InputController { get; set; }
	public WorldBuilderStrategy WorldBuilderStrategy { get; set; }
	public RivalTracker RivalTracking { get; set; }
	public AIVehicleSpawnStrategy AIVehicleSpawnStrategy { get; set; }
	public PickupSpawnerStrategy PickupSpawnStrategy { get; set; }
	public ScoreTracker ScoreTracking { get; set; }

	/// <summary>
	/// Listeners hear only real changes.
	/// </summary>
	public GameState State
	{
		get { return _state; }
		set
		{
			if (_state != value)
			{
				_state = value;
				OnStateChanged.Fire(value);
			}
		}
	}

	public SpawnStates SpawnState { get; set; }

	public bool IsSpawningOrPending
	{
		get { return SpawnState != SpawnStates.None; }
	}

	public bool IsBossSpawningOrPending
	{
		get { return SpawnState == SpawnStates.BossPending || SpawnState == SpawnStates.BossSpawning; }
	}

	/// <summary>
	/// One flag per lane, true while an obstacle sequence keeps vehicles out of it.
	/// </summary>
	public readonly bool[] LaneVehicleDisable = new bool[5];

	public readonly List<VehicleModel> Vehicles = new List<VehicleModel>();
	public readonly List<ObstacleModel> Obstacles = new List<ObstacleModel>();
	public readonly List<PickupModel> Pickups = new List<PickupModel>();

	public VehicleModel ActiveVehicle { get; set; }
	public VehicleModel PlayerVehicle { get; set; }
	public VehicleModel BossVehicle { get; set; }
	public VehicleModel TransformationVehicle { get; set; }

	public ZoneTemplate ActiveZoneTemplate { get; set; }

	public ZoneFaunaTemplate ActiveZoneFauna
	{
		get { return ActiveZoneTemplate.Fauna; }
	}

	public int ActiveEnemies
	{
		get
		{
			int count = 0;
			for (int i = 0; i < Vehicles.Count; i++)
			{
				if (Vehicles[i].Team == Teams.Enemy)
				{
					count++;
				}
			}
			return count;
		}
	}

	public float StartTime;
	public float DriveTime;
	public float DistanceTravelled;
	public float DeltaTravelledAccumulator;

	public float BuffDifficultyBonus;
	public float BuffDifficultyModifier = 1f;
	public float EnemyDifficultyScaling;
	public float EnemyPowerMultiplier = 1f;
	public float SpeedDifficultyScaling;
	public float SpeedDifficultyMultiplier = 1f;
	public float VehicleWeightingScale;
	public float NextZoneTraveller;

	/// <summary>
	/// How the speed ramp and the active vehicle's difficulty buffs combine is the race's rule.
	/// </summary>
	public float FinalDifficultyModifier
	{
		get { throw new NotImplementedException(); }
	}

	public int BossSpawnCount;
	public bool IsLeaguePromotionBoss;
	public bool LeagueBossKilled;
	public bool LeagueBossKilledThisSession;
	public bool LeaguePromotionBossDefeated;

	public readonly List<RivalBeaten> RivalsBeaten = new List<RivalBeaten>();
	public readonly RivalBeaten XPRival = new RivalBeaten();

	public string LastObstacleSpawned = string.Empty;
	public float LastObstacleSpawnTime;
	public int ContinueCount;
	public int PremiumSpent;

	public long TotalScore
	{
		get { return ScoreTracking.TotalScore; }
	}

	/// <summary>
	/// Picks one of count items with chance proportional to its weighting. Items failing the
	/// predicate or weighted zero or less never come up; null when none is left.
	/// </summary>
	public static T SelectWeighted<T>(int count, Func<int, float> getWeighting, Func<int, T> getItem, Predicate<T> predicate = null) where T : class
	{
		float total = 0f;
		for (int i = 0; i < count; i++)
		{
			if (predicate == null || predicate(getItem(i)))
			{
				total += Mathf.Max(0f, getWeighting(i));
			}
		}
		if (total <= 0f)
		{
			return null;
		}

		float pick = Random.Range(0f, total);
		T last = null;
		for (int i = 0; i < count; i++)
		{
			T item = getItem(i);
			if (predicate != null && !predicate(item))
			{
				continue;
			}
			float weighting = Mathf.Max(0f, getWeighting(i));
			if (weighting <= 0f)
			{
				continue;
			}
			last = item;
			if (pick < weighting)
			{
				return item;
			}
			pick -= weighting;
		}
		return last;
	}

	public static T SelectWeighted<T>(IEnumerable<T> items, Func<T, float> getWeighting) where T : class
	{
		List<T> list = new List<T>(items);
		return SelectWeighted(list.Count, i => getWeighting(list[i]), i => list[i]);
	}

	public static float GetFinalXP(int amount, int currentLevel, int rivalLevel)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Records the last obstacle sequence spawned, for the race analytics.
	/// </summary>
	public void TrackSpawnedObstacleSequence(ObstacleSequenceTemplate template)
	{
		LastObstacleSpawned = template.id;
		LastObstacleSpawnTime = DriveTime;
	}

	public void Tick(float deltaTime)
	{
		throw new NotImplementedException();
	}

	public void SpawnPlayer()
	{
		throw new NotImplementedException();
	}

	public VehicleModel CreateVehicleModel(bool isPlayer, bool isTransformation, VehicleProfileTO profile)
	{
		throw new NotImplementedException();
	}

	public void DestroyVehicleModel(VehicleModel vehicle)
	{
		throw new NotImplementedException();
	}

	public ObstacleModel CreateObstacleModel(ObstacleTemplate template)
	{
		throw new NotImplementedException();
	}

	public void DestroyObstacleModel(ObstacleModel obstacle)
	{
		throw new NotImplementedException();
	}

	public void CreateProjectileModel(WeaponSystem weapons, WeaponTemplate weapon, Buffable buffs, float position, float distance, Vector2 direction, float randomNumber, TargetType targetType)
	{
		throw new NotImplementedException();
	}

	public void CollisionObstacleHitsVehicle(ObstacleModel obstacle, VehicleModel vehicle, Vector3 point)
	{
		throw new NotImplementedException();
	}

	public void ScreenWipe(VehicleModel source, bool piercing)
	{
		throw new NotImplementedException();
	}

	public float GetScaledHealth(float health, HealthType healthType)
	{
		throw new NotImplementedException();
	}

	public bool CheckSpawnRestrictionLoadTime(SpawnRestriction restriction)
	{
		throw new NotImplementedException();
	}

	public bool CheckSpawnRestrictionRuntime(SpawnRestriction restriction)
	{
		throw new NotImplementedException();
	}

	public Resource GetCurrentContinueCost()
	{
		throw new NotImplementedException();
	}

	public ContinueRaceResult ContinueRace(OpTypes op)
	{
		throw new NotImplementedException();
	}

	public IEnumerable<Reward> EnumerateAndExpandRewards(IEnumerable<Reward> rewards)
	{
		throw new NotImplementedException();
	}
}
