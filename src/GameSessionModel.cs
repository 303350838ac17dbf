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

	public GameSessionModel(PlayerProfile player, PlayerBuffTemplate[] playerBuffTemplates, App.RaceSettingOverrides raceSettingOverride)
	{
		Player = player;
		SessionResources = new ResourcesCollection(new EventBus());
		LeagueRoom = App.Instance.Network.LeagueRoom;
		RaceID = Guid.NewGuid().ToString();
		_playerBuffTemplates = playerBuffTemplates;
		// The world builder starts the race in this zone; none means the config's first.
		ActiveZoneTemplate = raceSettingOverride == null ? null : raceSettingOverride.ZoneTemplate;
		OnBossSpawned.AddListener(v => BossVehicle = v);
		OnBossDefeated.AddListener(OnBossVehicleDefeated);
	}

	private uint _nextInstanceId;
	private readonly PlayerBuffTemplate[] _playerBuffTemplates;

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
	public readonly List<ProjectileModel> Projectiles = new List<ProjectileModel>();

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
	/// The speed ramp plus the smoothed buff bonus, times the smoothed buff modifier (flat bonus
	/// before the multiplier, as for move speeds).
	/// </summary>
	public float FinalDifficultyModifier
	{
		get { return (SpeedDifficultyMultiplier + BuffDifficultyBonus) * BuffDifficultyModifier; }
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

	/// <summary>
	/// XP for a rival's loot: the amount scaled by the rival's level over the player's, so a rival
	/// above the player gives more and one below gives less.
	/// </summary>
	public static float GetFinalXP(int amount, int currentLevel, int rivalLevel)
	{
		return amount * (float)Mathf.Max(1, rivalLevel) / Mathf.Max(1, currentLevel);
	}

	/// <summary>
	/// Records the last obstacle sequence spawned, for the race analytics.
	/// </summary>
	public void TrackSpawnedObstacleSequence(ObstacleSequenceTemplate template)
	{
		LastObstacleSpawned = template.id;
		LastObstacleSpawnTime = DriveTime;
	}

	/// <summary>
	/// Resolves the contacts that have no view: projectiles against vehicles and obstacles of
	/// another team, pickups against the active vehicle. Boxes are worldSize wide around the runners.
	/// </summary>
	public void Tick(float deltaTime)
	{
		CheckTransformationSpawn();
		for (int i = Projectiles.Count - 1; i >= 0; i--)
		{
			ProjectileModel projectile = i < Projectiles.Count ? Projectiles[i] : null;
			if (projectile == null)
			{
				continue;
			}
			ICollidable hit = null;
			for (int v = 0; v < Vehicles.Count && hit == null; v++)
			{
				VehicleModel vehicle = Vehicles[v];
				if (vehicle.Team != projectile.Team && vehicle.IsActive && vehicle.Health.IsAlive && Touches(projectile.Runner, projectile.Size, vehicle.Runner, vehicle.Template.worldSize))
				{
					hit = vehicle;
				}
			}
			for (int o = 0; o < Obstacles.Count && hit == null; o++)
			{
				ObstacleModel obstacle = Obstacles[o];
				if (obstacle.Team != projectile.Team && obstacle.Health.IsAlive && Touches(projectile.Runner, projectile.Size, obstacle.Runner, obstacle.Definition.worldSize))
				{
					hit = obstacle;
				}
			}
			if (hit != null)
			{
				hit.OnCollision(projectile);
				projectile.OnCollision(hit);
			}
		}

		if (ActiveVehicle != null && ActiveVehicle.Health.IsAlive)
		{
			for (int i = Pickups.Count - 1; i >= 0; i--)
			{
				PickupModel pickup = i < Pickups.Count ? Pickups[i] : null;
				if (pickup != null && Touches(pickup.Runner, pickup.Size, ActiveVehicle.Runner, ActiveVehicle.Template.worldSize))
				{
					ActiveVehicle.OnCollision(pickup);
					pickup.OnCollision(ActiveVehicle);
				}
			}
		}
	}

	private static bool Touches(RoadRunner a, float sizeA, RoadRunner b, float sizeB)
	{
		float reach = (sizeA + sizeB) * 0.5f;
		return Mathf.Abs(a.Position - b.Position) <= reach && Mathf.Abs(a.Distance - b.Distance) <= reach;
	}

	/// <summary>
	/// Puts the player's current vehicle on the road with full health. After a death the same
	/// model comes back.
	/// </summary>
	public void SpawnPlayer()
	{
		VehicleModel player = PlayerVehicle;
		if (player == null)
		{
			player = CreateVehicleModel(true, false, Player.Garage.CurrentVehicle);
			// The player's drones fly with the car from the start, one slot each in garage order.
			for (int i = 0; i < Player.Garage.Drones.Count; i++)
			{
				CreateDroneModel(player, Player.Garage.Drones[i], i);
			}
			// The player's active buffs act on the car through the race buffs of the same ids.
			foreach (PlayerBuffTemplate buff in _playerBuffTemplates)
			{
				player.Buffs.AddBuff(GameConfigHandler.Instance.Data.GetBuffDatabaseById(buff.Id));
			}
		}
		else
		{
			player.Controller.Init(this, player);
			Vehicles.Add(player);
			OnVehicleCreated.Fire(player);
		}
		player.Health.MaxHealth = player.Template.health;
		player.Health.CurrentHealth = player.Template.health;
		player.Runner.Position = 0f;
		player.Runner.Distance = 0f;
		OnPlayerSpawned.Fire(player);
	}

	/// <summary>
	/// A vehicle of the profile's template: the player's (or a transformation) is driven by the
	/// input controller, any other by the AI. The player's own vehicle becomes the active one.
	/// </summary>
	public VehicleModel CreateVehicleModel(bool isPlayer, bool isTransformation, VehicleProfileTO profile)
	{
		VehicleTemplate template = profile == null ? null : GameConfigHandler.Instance.GetVehicleById(profile.Template);
		if (template == null)
		{
			return null;
		}

		VehicleModel vehicle = new VehicleModel();
		vehicle.InstanceId = ++_nextInstanceId;
		vehicle.Definition = profile;
		vehicle.Template = template;
		vehicle.IsPlayer = isPlayer;
		vehicle.IsTransformation = isTransformation;
		vehicle.Team = isPlayer ? Teams.Player : Teams.Enemy;
		vehicle.Controller = isPlayer ? (BaseVehicleController)new PlayerVehicleController(InputController) : new AIVehicleController();
		vehicle.Init(this);
		vehicle.Controller.Init(this, vehicle);

		if (isPlayer && !isTransformation)
		{
			PlayerVehicle = vehicle;
			ActiveVehicle = vehicle;
		}
		else if (isTransformation)
		{
			TransformationVehicle = vehicle;
		}

		Vehicles.Add(vehicle);
		OnVehicleCreated.Fire(vehicle);
		return vehicle;
	}

	/// <summary>
	/// A drone of the garage flying with its owner in the given slot.
	/// </summary>
	public DroneModel CreateDroneModel(VehicleModel owner, DroneProfileTO profile, int slot)
	{
		DroneModel drone = new DroneModel();
		drone.InstanceId = ++_nextInstanceId;
		drone.Definition = profile;
		drone.Controller = new DroneController();
		drone.Init(this, owner, slot);
		drone.Controller.Init(this, drone);
		OnDroneCreated.Fire(drone);
		return drone;
	}

	/// <summary>
	/// The drone flies away: it leaves the race and its owner.
	/// </summary>
	public void DestroyDroneModel(DroneModel drone)
	{
		drone.OnDestroyed.Fire();
		OnDroneDestroyed.Fire(drone);
		drone.PoolReset();
	}

	public void DestroyVehicleModel(VehicleModel vehicle)
	{
		if (!Vehicles.Remove(vehicle))
		{
			return;
		}
		if (vehicle.Team == Teams.Enemy && !vehicle.Health.IsAlive)
		{
			Player.Stats.Add(StatType.VehiclesDestroyed);
		}
		vehicle.Controller.CleanUp();
		vehicle.OnDestroyed.Fire(vehicle);
		OnVehicleDestroyed.Fire(vehicle);
		if (vehicle == TransformationVehicle)
		{
			TransformationVehicle = null;
			ActiveVehicle = PlayerVehicle;
			PlayerVehicle.IsActive = true;
		}
	}

	public ObstacleModel CreateObstacleModel(ObstacleTemplate template)
	{
		ObstacleModel obstacle = new ObstacleModel();
		obstacle.InstanceId = ++_nextInstanceId;
		obstacle.Definition = template;
		obstacle.Controller = new ObstacleController();
		obstacle.Init(this);
		obstacle.Controller.Init(this, obstacle);
		obstacle.Controller.InstanceId = obstacle.InstanceId;
		Obstacles.Add(obstacle);
		OnObstacleCreated.Fire(obstacle);
		return obstacle;
	}

	public void DestroyObstacleModel(ObstacleModel obstacle)
	{
		if (!Obstacles.Remove(obstacle))
		{
			return;
		}
		obstacle.Controller.CleanUp();
		OnObstacleDestroyed.Fire(obstacle);
	}

	/// <summary>
	/// One shot of a projectile weapon, flying from the muzzle along direction at its projectile's
	/// speed.
	/// </summary>
	public void CreateProjectileModel(WeaponSystem weapons, WeaponTemplate weapon, Buffable buffs, float position, float distance, Vector2 direction, float randomNumber, TargetType targetType)
	{
		ProjectileModel projectile = new ProjectileModel();
		projectile.InstanceId = ++_nextInstanceId;
		projectile.Weapon = weapon;
		projectile.Buffs = buffs;
		projectile.Team = weapons.Team;
		projectile.Direction = direction.normalized;
		projectile.Runner.Position = position;
		projectile.Runner.Distance = distance;
		projectile.Controller = new ProjectileController(this, projectile);
		Projectiles.Add(projectile);
		OnProjectileCreated.Fire(projectile);
	}

	public void DestroyProjectileModel(ProjectileModel projectile)
	{
		if (Projectiles.Remove(projectile))
		{
			OnProjectileDestroyed.Fire(projectile);
		}
	}

	public PickupModel CreatePickupModel(PickupTemplate template, IRoadRunner source)
	{
		PickupModel pickup = new PickupModel();
		pickup.Definition = template;
		pickup.GameSession = this;
		pickup.Runner.Position = source.Runner.Position;
		pickup.Runner.Distance = source.Runner.Distance;
		pickup.Controller = new PickupController(this, pickup);
		Pickups.Add(pickup);
		OnPickupCreated.Fire(pickup);
		return pickup;
	}

	public void DestroyPickupModel(PickupModel pickup)
	{
		if (Pickups.Remove(pickup))
		{
			OnPickupDestroyed.Fire(pickup);
		}
	}

	/// <summary>
	/// The obstacle's hit lands on the vehicle first (its damage and on-hit buff), then the
	/// vehicle's on the obstacle.
	/// </summary>
	public void CollisionObstacleHitsVehicle(ObstacleModel obstacle, VehicleModel vehicle, Vector3 point)
	{
		vehicle.OnCollision(obstacle);
		obstacle.OnCollision(vehicle);
	}

	/// <summary>
	/// Kills every vehicle and obstacle not on the source's team.
	/// </summary>
	public void ScreenWipe(VehicleModel source, bool piercing)
	{
		DamageSource damageSource = source.GetDamageSource();
		foreach (VehicleModel vehicle in Vehicles.ToArray())
		{
			if (vehicle.Team != source.Team)
			{
				vehicle.Health.Kill(damageSource, piercing);
			}
		}
		foreach (ObstacleModel obstacle in Obstacles.ToArray())
		{
			obstacle.Health.Kill(damageSource, piercing);
		}
	}

	/// <summary>
	/// Scaling health grows with the enemy power multiplier.
	/// </summary>
	public float GetScaledHealth(float health, HealthType healthType)
	{
		return healthType == HealthType.Scaling ? health * EnemyPowerMultiplier : health;
	}

	/// <summary>
	/// The parts of a restriction that cannot change during the race: the player's level and the
	/// levels and unlocks of the player's upgrades, vehicle and drones. None means no restriction.
	/// </summary>
	public bool CheckSpawnRestrictionLoadTime(SpawnRestriction restriction)
	{
		if (restriction == null)
		{
			return true;
		}
		VehicleModel player = PlayerVehicle;
		return Player.Resources.Level >= restriction.playerLevel
			&& (restriction.playerUpgradeType == UpgradeType.None || Player.GetUpgradeLevel(restriction.playerUpgradeType) >= restriction.playerUpgradeLevel)
			&& (restriction.playerVehicleUpgradeType == UpgradeType.None || (player != null && player.GetUpgradeLevel(restriction.playerVehicleUpgradeType) >= restriction.playerVehicleUpgradeLevel))
			&& (!restriction.playerVehicleUpgradeUnlocked || (player != null && player.IsUpgradeUnlocked(restriction.playerVehicleUpgradeType)))
			&& (player == null || player.Template.level >= restriction.playerVehicleLevel)
			&& Player.Garage.Drones.Count >= restriction.dronesUnlocked;
	}

	/// <summary>
	/// The part that changes while racing: a stat of the race that must have been reached.
	/// </summary>
	public bool CheckSpawnRestrictionRuntime(SpawnRestriction restriction)
	{
		return restriction == null || restriction.statType == StatType.None || Player.Stats.Get(restriction.statType, StatScopeType.Race) > 0;
	}

	/// <summary>
	/// The configured continue cost times the number of this continue (1st, 2nd, ...).
	/// </summary>
	public Resource GetCurrentContinueCost()
	{
		Resource cost = GameConfigHandler.Instance.BalanceConstants.ContinueCost;
		return new Resource { type = cost == null ? ResourceType.PremiumCurrency : cost.type, amount = (cost == null ? 0 : cost.amount) * (ContinueCount + 1) };
	}

	/// <summary>
	/// Pays the continue cost and puts the player back on the road with full health and the
	/// continue buff; a Test op only checks the cost.
	/// </summary>
	public ContinueRaceResult ContinueRace(OpTypes op)
	{
		Resource cost = GetCurrentContinueCost();
		if (!Player.Resources.CanAfford(cost))
		{
			return ContinueRaceResult.CannotAfford;
		}
		if (op != OpTypes.Real)
		{
			return ContinueRaceResult.Success;
		}

		Player.Resources.Spend(cost);
		if (cost.type == ResourceType.PremiumCurrency)
		{
			PremiumSpent += cost.amount;
		}
		ContinueCount++;
		SpawnPlayer();
		PlayerVehicle.Buffs.AddBuff(GameConfigHandler.Instance.GlobalConfig.ContinueBuff);
		State = GameState.Playing;
		return ContinueRaceResult.Success;
	}

	/// <summary>
	/// The rewards one by one; none of the reward kinds holds further rewards to expand.
	/// </summary>
	public IEnumerable<Reward> EnumerateAndExpandRewards(IEnumerable<Reward> rewards)
	{
		foreach (Reward reward in rewards)
		{
			yield return reward;
		}
	}

	/// <summary>
	/// Once the race has driven the player's distance to a transformation (and no boss is out), one
	/// of the player's transformation vehicles takes over as the active vehicle, once a race; the
	/// player's car waits off the road until the transformation is destroyed.
	/// </summary>
	private void CheckTransformationSpawn()
	{
		if (!FeatureFlags.Transformations || TransformationVehicle != null || BossVehicle != null || IsSpawningOrPending
			|| Player.Stats.Get(StatType.PickupTransformation, StatScopeType.Race) > 0 || DistanceTravelled < Player.Stats.Get(StatType.DistanceToTransformation))
		{
			return;
		}
		VehicleModel transformation = CreateVehicleModel(true, true, SelectWeighted(Player.Garage.Vehicles.FindAll(v => Player.AvailableVehicles.Contains(v.Template)
			&& GameConfigHandler.Instance.Data.GetTransformationVehicleDatabaseById(v.Template) != null), v => 1f));
		if (transformation != null)
		{
			transformation.Health.MaxHealth = transformation.Template.health;
			transformation.Health.CurrentHealth = transformation.Template.health;
			ActiveVehicle = transformation;
			PlayerVehicle.IsActive = false;
			Player.Stats.Add(StatType.PickupTransformation);
			OnTransformationSpawned.Fire(transformation);
		}
	}

	private void OnBossVehicleDefeated(VehicleModel boss)
	{
		if (IsLeaguePromotionBoss)
		{
			LeagueBossKilled = true;
			LeagueBossKilledThisSession = true;
			LeaguePromotionBossDefeated = true;
			// The profile keeps the kill until the server has promoted the player (NetworkManager
			// asks for the promotion on its sync).
			Player.LeagueBossKilled = true;
			// The promotion boss clears the stage: GameRunner plays the stage clear, StageClearedHUD ends the race.
			State = GameState.StageComplete;
		}
		BossVehicle = null;
	}
}
