/*
 * Runs enemy traffic for a game session. On each tick while playing, it destroys vehicles and
 * obstacles past their out-of-bounds limits and reports a dead boss. It then compares distance
 * thresholds with GameSession.DistanceTravelled and fires commands to spawn lane vehicles,
 * obstacle sequences, rivals and bosses. Listeners registered in Init handle those commands, so
 * Init must run before Tick. Obstacle and boss sequences run as coroutines that hold
 * GameSession.SpawnState pending until the road is clear, and they abort when ZoneChangeCount
 * changes. A rival's league entry is tracked from its vehicle, to the pickup it drops, to
 * collection, so its XP can be credited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceApe;
using SpaceApe.CmsService;
using SpaceApe.Platform;
using UnityEngine;
using Random = UnityEngine.Random;

public class AIVehicleSpawnStrategy : IAIVehicleSpawnStrategy, ITickable
{
	private GameSessionModel GameSession;
	private IPangolinCoroutineRunner CoroutineRunner;

	/// <summary>
	/// Per-lane distance after which that lane may spawn again. Init sizes it to
	/// GameConstants.NumLanes; each spawn and ResetVehicleSpawn push it forward.
	/// </summary>
	private float[] nextVehicleSpawn;
	/// <summary>
	/// Distance after which CanSpawnObstacle turns true. It starts at the zone's initial
	/// no-obstacle interval.
	/// </summary>
	private float nextObstacleSpawn = 0.0f;

	/// <summary>
	/// onRivalChanged queues a rival here with its lane until CheckRivalSpawns fires it. A non-null
	/// nextRivalEntry means one is queued, and nextRivalSpawnMin holds back the next pick.
	/// </summary>
	private float nextRivalSpawnMin = 0.0f;
	private int nextRivalLane = 0;
	private LeagueRoomEntryModel nextRivalEntry = null;
	
	/// <summary>
	/// Incremented on every zone change. The spawn coroutines take a snapshot of it and stop once
	/// it differs.
	/// </summary>
	private int ZoneChangeCount = 0;

	/// <summary>
	/// These delegates are built once in the constructor and reused for every
	/// GameSessionModel.SelectWeighted call. They read vehicleCandidatesRuntime and
	/// currentLaneRestriction, which SelectVehicleToSpawn fills just before each pick.
	/// </summary>
	private Predicate<com.torvinex.pangolin.config.VehicleTemplate> selectVehiclePredicate;
	private Func<int, com.torvinex.pangolin.config.VehicleTemplate> selectVehicleGetItem;
	private Func<int, float> selectVehicleGetWeighting;
	private int currentLaneRestriction;

	private Func<int, float> _tempObstacleSequenceTemplatesGetWeighting;
	private Func<int, com.torvinex.pangolin.config.ObstacleSequenceTemplate> _tempObstacleSequenceTemplatesGetItem;

	/// <summary>
	/// Held as one instance, so the listener OnSpawnRival adds is the same one OnRivalDestroyed
	/// removes.
	/// </summary>
	private readonly Action< VehicleModel> _onRivalDestroyed;
	private readonly Func<int, float> _selectRivalGetWeighting;
	private Func<int, com.torvinex.pangolin.config.VehicleTemplate> _selectRivalGetItem;
	
	/// <summary>
	/// A rival vehicle maps to its league entry until it drops a pickup. The entry then moves to
	/// activeRivalLoot, keyed by that pickup, until the pickup is collected.
	/// </summary>
	private Dictionary<VehicleModel, LeagueRoomEntryModel> activeRivals = new Dictionary<VehicleModel, LeagueRoomEntryModel>();
	private Dictionary<PickupModel, LeagueRoomEntryModel> activeRivalLoot = new Dictionary<PickupModel, LeagueRoomEntryModel>();
    
	/// <summary>
	/// The Check methods and cheat keys fire these commands, and Init wires their handlers. A null
	/// template asks the handler to choose one.
	/// </summary>
	public readonly Command<com.torvinex.pangolin.config.VehicleTemplate, bool> SpawnBoss = new Command<com.torvinex.pangolin.config.VehicleTemplate, bool>();
	public readonly Command<com.torvinex.pangolin.config.ObstacleSequenceTemplate> SpawnObstacle = new Command<com.torvinex.pangolin.config.ObstacleSequenceTemplate>();
	public readonly Command<int, com.torvinex.pangolin.config.VehicleTemplate> SpawnVehicle = new Command<int, com.torvinex.pangolin.config.VehicleTemplate>();
	/// <summary>
	/// RequestSpawnRival has a listener only when FeatureFlags.Rivals is on. OnRivalSpawned fires
	/// after a rival vehicle has been created.
	/// </summary>
	public readonly Command<int, LeagueRoomEntryModel> RequestSpawnRival = new Command<int, LeagueRoomEntryModel>();
	public readonly Command<int, LeagueRoomEntryModel> OnRivalSpawned = new Command<int, LeagueRoomEntryModel>();

	/// <summary>
	/// The cache holds zone enemies that pass the load-time restriction. The runtime list is
	/// refilled from the cache on each pick with those that also pass the runtime restriction.
	/// </summary>
	private List<com.torvinex.pangolin.config.VehicleTemplate> vehicleCandidatesCache = new List<com.torvinex.pangolin.config.VehicleTemplate>();
	private List<com.torvinex.pangolin.config.VehicleTemplate> vehicleCandidatesRuntime = new List<com.torvinex.pangolin.config.VehicleTemplate>();
	/// <summary>
	/// Scratch list for choosing an obstacle sequence; it is cleared after each pick.
	/// </summary>
	private readonly List<com.torvinex.pangolin.config.ObstacleSequenceTemplate> tempObstacleSequenceTemplates = new List<com.torvinex.pangolin.config.ObstacleSequenceTemplate>();
	
	public bool IsBossActive => GameSession.BossVehicle != null;
	public bool IsTransformationActive => GameSession.TransformationVehicle != null;

	public bool CanSpawnObstacle => nextObstacleSpawn < GameSession.DistanceTravelled;

	/// <summary>
	/// A lane can spawn only when no obstacle sequence has disabled it and the distance travelled
	/// has passed the lane's scheduled spawn distance.
	/// </summary>
	public bool CanSpawnVehicle(int lane)
	{
		return GameSession.LaneVehicleDisable[lane] == false 
		       && nextVehicleSpawn[lane] < GameSession.DistanceTravelled;
	}

	public AIVehicleSpawnStrategy()
	{
		// The weight is the base weighting plus the session weighting scale times the template's
		// scaling factor, floored at zero. For example, weighting 2, scale 3 and factor -1 give
		// max(0, -1) = 0.
		selectVehicleGetWeighting = i =>
		{
			var v = vehicleCandidatesRuntime[i];
			return Mathf.Max(0.0f, v.weighting + (GameSession.VehicleWeightingScale * v.weightingScalingFactor));
		};

		// Accepts templates whose minDistance has been passed, whose level lies in (player level -
		// 1, player level + NextZoneTraveller], and which either have no lane restriction or are
		// restricted to currentLaneRestriction. For example, player level 5 with NextZoneTraveller
		// 1 accepts levels above 4 up to 6.
		selectVehiclePredicate = v =>
		{
			var ap = GameSession.ActiveVehicle.Template;
			float levelMin = ap.level - 1.0f;
			float levelMax = ap.level + GameSession.NextZoneTraveller;

			return v.minDistance < GameSession.DistanceTravelled
			       && v.level > levelMin && v.level <= levelMax
			       && (!v.hasLaneRestriction || v.laneRestriction == currentLaneRestriction);
		};

		selectVehicleGetItem = i => vehicleCandidatesRuntime[i];

		_tempObstacleSequenceTemplatesGetWeighting = i => tempObstacleSequenceTemplates[i].weighting;
		_tempObstacleSequenceTemplatesGetItem = i => tempObstacleSequenceTemplates[i];
		
		_onRivalDestroyed = OnRivalDestroyed;

		_selectRivalGetWeighting = i => GameSession.ActiveZoneFauna.Rivals[i].weighting;
		_selectRivalGetItem = i => GameSession.ActiveZoneFauna.Rivals[i];
	}

	/// <summary>
	/// Stores the session, wires command listeners and session events, sizes the lane array and
	/// schedules the first spawns. If the Rivals flag is off, RequestSpawnRival has no listener and
	/// firing it does nothing.
	/// </summary>
	public void Init(GameSessionModel gameSession, IPangolinCoroutineRunner coroutineRunner)
	{
		GameSession = gameSession;
		CoroutineRunner = coroutineRunner;

		SpawnObstacle.AddListener(OnSpawnObstacle);
		SpawnVehicle.AddListener(OnSpawnVehicle);
		SpawnBoss.AddListener(OnSpawnBoss);

		if(FeatureFlags.Rivals)
			RequestSpawnRival.AddListener(OnSpawnRival);

		GameSession.RivalTracking.RivalChanged.AddListener(onRivalChanged);
		GameSession.WorldBuilderStrategy.OnZoneChanged.AddListener(onZoneChanged);
		GameSession.PickupSpawnStrategy.OnPickupSpawned.AddListener( onPickupSpawned);
		GameSession.PickupSpawnStrategy.OnPickupCollected.AddListener(onPickupCollected);
		GameSession.OnTransformationSpawned.AddListener(OnTransformationSpawned);
		
		// The array must exist before ResetVehicleSpawn runs, because that method writes to every
		// lane.
		nextVehicleSpawn = new float[GameConstants.NumLanes];
		nextObstacleSpawn = GameSession.ActiveZoneFauna.InitialNoObstacleInterval;

		nextRivalSpawnMin = GameConfigHandler.Instance.BalanceConstants.RivalSpawnMinDistance;

		// Extra distance 0 with all lanes enabled starts each lane at the current distance plus a
		// random zone spawn interval.
		ResetVehicleSpawn(0.0f);

		// Candidates are first filled when the player spawns. onZoneChanged replaces them
		// afterwards.
		gameSession.OnPlayerSpawned.AddListener(v =>
		{
			UpdateVehicleCandidatesCache();
		});
	}

	/// <summary>
	/// A transformation reschedules every lane. The next obstacle becomes due as soon as the
	/// distance moves past its current value.
	/// </summary>
	private void OnTransformationSpawned(VehicleModel obj)
	{
		ResetVehicleSpawn(0.0f);
		ResetObstacleSpawn(0.0f);
	}

	/// <summary>
	/// Only pickups dropped by a tracked rival vehicle matter here. The rival's entry moves from
	/// activeRivals to activeRivalLoot under that pickup, so the vehicle is no longer tracked.
	/// </summary>
	private void onPickupSpawned(PickupModel pickup, IRoadRunner runner)
	{
		VehicleModel vehicleModel = runner as VehicleModel;
		if (vehicleModel == null)
		{
			return;
		}

		LeagueRoomEntryModel leagueRoomEntryModel;
		if (activeRivals.TryGetValue(vehicleModel, out leagueRoomEntryModel))
		{
			activeRivalLoot[pickup] = leagueRoomEntryModel;
			activeRivals.Remove(vehicleModel);
		}
	}

	/// <summary>
	/// Collected rival loot grants XP scaled by GetFinalXP and raised for each rival already
	/// beaten. Other pickups grant their XP times the player's XP modifier, and that amount is also
	/// added to XPRival. Only XP resources give anything. Rival loot is dropped from tracking on
	/// collection whether or not it granted XP.
	/// </summary>
	private void onPickupCollected(PickupModel pickup, IRoadRunner runner)
	{
		LeagueRoomEntryModel leagueRoomEntryModel;
		if (activeRivalLoot.TryGetValue(pickup, out leagueRoomEntryModel))
		{
			// The pickup level is indexed by the player's upgrade level for the pickup's upgrade
			// ref.
			int upgradeLevel = GameSession.Player.GetUpgradeLevel(pickup.Definition.upgradeRef);
			var levelDef = pickup.Definition.pickupLevels[upgradeLevel].resource;
			if (levelDef != null && levelDef.type == com.torvinex.pangolin.config.ResourceType.Xp)
			{				
				int currentLevel = GameSession.Player.Resources.Level;
				int rivalLevel = GameSession.LeagueRoom.RivalLevel;
				
				float finalAmount = GameSessionModel.GetFinalXP(levelDef.amount, currentLevel, rivalLevel);
					
				// The bonus grows linearly with rivals beaten. With base 100, two rivals beaten,
				// increase 0.1 and modifier 1, the result is 100 + 100*2*0.1*1 = 120. The current
				// rival is added to RivalsBeaten only after this, so it does not count toward its
				// own bonus.
				finalAmount += finalAmount * GameSession.RivalsBeaten.Count * GameConfigHandler.Instance.BalanceConstants.RivalXPBonusIncrease * GameSession.PlayerVehicle.Buffs.XPModifier;
				
				GameSession.SessionResources.Add(com.torvinex.pangolin.config.ResourceType.Xp, Mathf.RoundToInt(finalAmount));
				
				GameSession.RivalsBeaten.Add(new GameSessionModel.RivalBeaten()
				{
					EntryModel = leagueRoomEntryModel,
					XP = Mathf.RoundToInt(finalAmount)
				});
			}
			activeRivalLoot.Remove(pickup);
		}
		else if (pickup != null && pickup.Definition.pickupLevels != null && pickup.Definition.pickupLevels.Length > 0)
		{
			int upgradeLevel = GameSession.Player.GetUpgradeLevel(pickup.Definition.upgradeRef);
			var levelDef = pickup.Definition.pickupLevels[upgradeLevel].resource;
			if (levelDef != null && levelDef.type == com.torvinex.pangolin.config.ResourceType.Xp)
			{				
				float amount = levelDef.amount;		
				// For example, amount 10 with modifier 1.25 gives 12.5. Mathf.RoundToInt rounds
				// halves to even, so the result is 12.
				amount *= GameSession.PlayerVehicle.Buffs.XPModifier;
				int finalAmount = Mathf.RoundToInt(amount);
				GameSession.SessionResources.Add(com.torvinex.pangolin.config.ResourceType.Xp, finalAmount);
				GameSession.XPRival.XP += finalAmount;
			}
		}
	}

	private void UpdateVehicleCandidatesCache()
	{
		UpdateVehicleCandidatesCache(GameSession.ActiveZoneFauna.Enemies);
	}

	/// <summary>
	/// Rebuilds the cache from scratch, so candidates from an earlier zone are dropped. Only the
	/// load-time restriction is checked here; the runtime check happens per pick.
	/// </summary>
	private void UpdateVehicleCandidatesCache(com.torvinex.pangolin.config.VehicleTemplate[] enemies)
	{
		vehicleCandidatesCache.Clear();
		
		foreach (var v in enemies)
		{
			if(!GameSession.CheckSpawnRestrictionLoadTime(v.spawnRestriction))
				continue;

			vehicleCandidatesCache.Add(v);
		}
	}

	/// <summary>
	/// Bumping ZoneChangeCount makes any running obstacle or boss coroutine bail at its next check.
	/// Candidates then switch to the new zone's enemies.
	/// </summary>
	private void onZoneChanged(com.torvinex.pangolin.config.ZoneTemplate zone, WorldBuilderStrategy.ZoneNotifyTypes notify)
	{
		ZoneChangeCount++;
		UpdateVehicleCandidatesCache(zone.Fauna.Enemies);
	}
	
	/// <summary>
	/// Queues the tracker's latest rival only when it is not the player's own entry, nothing is
	/// already queued, and the minimum rival distance has been reached. Rivals with level 0 or
	/// score 0 are skipped. The lane is fixed now, as the one with the earliest scheduled spawn.
	/// </summary>
	private void onRivalChanged(RivalTracker tracker, bool newHighscore)
	{
		if (tracker.LastRival != null
			&& tracker.LastRival != tracker.PlayerLeagueEntry
			&& nextRivalEntry == null
			&& GameSession.DistanceTravelled >= nextRivalSpawnMin)
		{
			if(tracker.LastRival.Level == 0 || tracker.LastRival.Score == 0)
				return;

			nextRivalLane = GetMostVacantLane();
			nextRivalEntry = tracker.LastRival;

		}
	}

	/// <summary>
	/// Returns the lane with the smallest scheduled spawn distance. Only a strictly smaller value
	/// replaces the pick, so ties keep the lower index. For example, [300, 120, 120, 500, 200]
	/// gives lane 1.
	/// </summary>
	private int GetMostVacantLane()
	{
		int mostVacantLane = 0;
		float lowestNextSpawn = nextVehicleSpawn[0];
		for (int i = 1; i < nextVehicleSpawn.Length; i++)
		{
			if (lowestNextSpawn > nextVehicleSpawn[i])
			{
				mostVacantLane = i;
				lowestNextSpawn = nextVehicleSpawn[i];
			}
		}
		return mostVacantLane;
	}

	private int GetLeastVacantLane()
	{
		int leastVacantLane = 0;
		float highestNextSpawn = nextVehicleSpawn[0];
		for (int i = 1; i < nextVehicleSpawn.Length; i++)
		{
			if (highestNextSpawn < nextVehicleSpawn[i])
			{
				leastVacantLane = i;
				highestNextSpawn = nextVehicleSpawn[i];
			}
		}
		return leastVacantLane;
	}

	/// <summary>
	/// The rival's vehicle template is drawn by weight from the zone's rivals, not from the league
	/// entry; the entry only tags the spawned vehicle. Nothing happens if the zone has no rivals or
	/// the draw returns null.
	/// </summary>
	private void OnSpawnRival(int lane, LeagueRoomEntryModel entry)
	{
		var rivals = GameSession.ActiveZoneFauna.Rivals;
		if (rivals == null || rivals.Length == 0)
			return;

		var model = GameSessionModel.SelectWeighted(rivals.Length, _selectRivalGetWeighting, _selectRivalGetItem);
		if (model == null)
			return;
			
		// SpawnAIVehicle returns null when a boss spawn is pending or no vehicle was created. In
		// that case nothing is fired or registered.
		var spawnedRival = SpawnAIVehicle(lane, model);
		if (spawnedRival != null)
		{
			OnRivalSpawned.Fire(lane, entry);
			activeRivals[spawnedRival] = entry;
			spawnedRival.OnDestroyed.AddListener(_onRivalDestroyed);
		}
	}

	/// <summary>
	/// Counts a rival kill in the player's stats and detaches this handler from the vehicle.
	/// </summary>
	private void OnRivalDestroyed(VehicleModel model)
	{
		LeagueRoomEntryModel entry = activeRivals[model];
		model.OnDestroyed.RemoveListener(_onRivalDestroyed);
		
		GameSession.Player.Stats.Add(com.torvinex.pangolin.config.StatType.RivalsKilled);
	}

	private void OnSpawnVehicle(int lane, com.torvinex.pangolin.config.VehicleTemplate template)
	{
		SpawnAIVehicle(lane, template);
	}

	/// <summary>
	/// Obstacle sequences run as a coroutine because they wait for lanes to clear and for per-item
	/// time delays.
	/// </summary>
	private void OnSpawnObstacle(com.torvinex.pangolin.config.ObstacleSequenceTemplate template)
	{
		CoroutineRunner.StartProfiledCoroutine("SpawnObstacleSequence", SpawnObstacleSequence(template));
	}

	/// <summary>
	/// League bosses spawn regardless of the Bosses flag; regular bosses need the flag.
	/// </summary>
	private void OnSpawnBoss(com.torvinex.pangolin.config.VehicleTemplate template, bool isLeagueBoss)
	{
		if (isLeagueBoss || FeatureFlags.Bosses)
		{
			CoroutineRunner.StartProfiledCoroutine("SpawnBossSequence", SpawnBossSequence(template, isLeagueBoss));
		}
	}

	/// <summary>
	/// Does nothing unless the session is Playing. Cleanup runs first, so removed vehicles and a
	/// dead boss are handled before new spawns are checked. After the league boss is killed this
	/// session, no more spawns are checked, but cleanup continues.
	/// </summary>
	public void Tick(float deltaTime)
	{
		if (GameSession.State != GameSessionModel.GameState.Playing)
			return;

		CleanupVehicles();

		CleanupObstacles();

		CleanupBoss();

		if (!GameSession.LeagueBossKilledThisSession)
		{
			CheckRivalSpawns();
			
			CheckVehicleSpawns();

			CheckObstacleSpawns();

			CheckBossSpawns();

			CheckLeagueBossSpawn();
		}
	}

	/// <summary>
	/// The B cheat key requests a regular boss without regard to distance. Otherwise a boss is
	/// requested only after the DistanceToBoss stat is reached, with nothing active or spawning and
	/// no regular boss spawned yet.
	/// </summary>
	private void CheckBossSpawns()
	{
		if (!FeatureFlags.Bosses)
		{
			return;
		}
		
		if (App.CheatKeyDown(KeyCode.B))
			SpawnBoss.Fire(null, false);
		
		if (GameSession.DistanceTravelled < GameSession.Player.Stats.Get(com.torvinex.pangolin.config.StatType.DistanceToBoss))
			return;

		// BossSpawnCount rises in SpawnBossSequence for regular bosses, so once one has been
		// spawned this check stays closed.
		if (IsBossActive == false && IsTransformationActive == false && GameSession.IsSpawningOrPending == false && GameSession.BossSpawnCount == 0)
		{
			SpawnBoss.Fire(null, false);
		}
	}

	/// <summary>
	/// Requests the league boss once the total score reaches the room's target, if it hasn't been
	/// killed and no boss, transformation or spawn is active.
	/// </summary>
	private void CheckLeagueBossSpawn()
	{
		if(GameSession.TotalScore < GameSession.LeagueRoom.BossScoreToBeat)
			return;
		
		if (IsBossActive == false && IsTransformationActive == false && GameSession.IsSpawningOrPending == false && GameSession.LeagueBossKilled == false)
		{
			SpawnBoss.Fire(GameSession.LeagueRoom.BossVehicle, true);
		}
	}

	/// <summary>
	/// The null template lets the coroutine pick a sequence by weight. The O cheat key forces a
	/// request while the cooldown is still running.
	/// </summary>
	private void CheckObstacleSpawns()
	{
		if(IsBossActive || GameSession.IsSpawningOrPending)
			return;
		
		if (CanSpawnObstacle || App.CheatKeyDown(KeyCode.O))
			SpawnObstacle.Fire(null);
	}

	/// <summary>
	/// The boss test is inside the loop, so a pending or active boss skips every lane. Each due
	/// lane fires a request with a null template, so SelectVehicleToSpawn picks the vehicle.
	/// </summary>
	private void CheckVehicleSpawns()
	{
		for (int lane = 0; lane < GameConstants.NumLanes; lane++)
		{
			if(GameSession.IsBossSpawningOrPending || IsBossActive)
				continue;

			if (CanSpawnVehicle(lane))
				SpawnVehicle.Fire(lane, null);
		}
	}
	
	/// <summary>
	/// Fires the queued rival, clears the queue and sets the next minimum rival distance. For
	/// example, at 5000 with interval 2000, onRivalChanged queues nothing until 7000.
	/// </summary>
	private void CheckRivalSpawns()
	{
		if (!FeatureFlags.Rivals)
			return;

		if (IsBossActive || GameSession.IsSpawningOrPending || IsTransformationActive)
			return;

		if (nextRivalEntry != null)
		{
			RequestSpawnRival.Fire(nextRivalLane, nextRivalEntry);
			nextRivalEntry = null;
			nextRivalSpawnMin = GameSession.DistanceTravelled + GameConfigHandler.Instance.BalanceConstants.RivalSpawnInterval;
		}
	}

	/// <summary>
	/// Each zone spawn mode uses its own out-of-bounds test on distance or position, with the
	/// template's worldSize as the margin.
	/// </summary>
	private void CleanupVehicles()
	{
		for (int i = 0; i < GameSession.Vehicles.Count; i++)
		{
			VehicleModel vehicleModel = GameSession.Vehicles[i];
			
			if (GameSession.ActiveZoneFauna.SpawnMode == com.torvinex.pangolin.config.AISpawnMode.Random)
			{
				if (vehicleModel.Runner.Distance < -vehicleModel.Template.worldSize)
				{
					GameSession.DestroyVehicleModel(vehicleModel);
				}
			}
			else if (GameSession.ActiveZoneFauna.SpawnMode == com.torvinex.pangolin.config.AISpawnMode.RightSideLanes)
			{
				if(vehicleModel.Runner.Position < GameConstants.RoadStart - vehicleModel.Template.worldSize)
				{
					GameSession.DestroyVehicleModel(vehicleModel);
				}
			}
			else if (GameSession.ActiveZoneFauna.SpawnMode == com.torvinex.pangolin.config.AISpawnMode.BottomLanes)
			{
				if(vehicleModel.Runner.Distance > GameConstants.VirtualScreenHeight + vehicleModel.Template.worldSize)
				{
					GameSession.DestroyVehicleModel(vehicleModel);
				}
			}
			else if (GameSession.ActiveZoneFauna.SpawnMode == com.torvinex.pangolin.config.AISpawnMode.LeftSideLanes)
			{
				if(vehicleModel.Runner.Position > -GameConstants.RoadStart + vehicleModel.Template.worldSize)
				{
					GameSession.DestroyVehicleModel(vehicleModel);
				}
			}
		}
	}

	/// <summary>
	/// An obstacle is destroyed once its distance drops below minus its bounding height.
	/// </summary>
	private void CleanupObstacles()
	{
		for (int i = 0; i < GameSession.Obstacles.Count; i++)
		{
			ObstacleModel obstacleModel = GameSession.Obstacles[i];
			if (obstacleModel.Runner.Distance < -obstacleModel.Definition.boundingHeight)
				GameSession.DestroyObstacleModel(obstacleModel);
		}
	}

	/// <summary>
	/// For a dead boss, fires OnBossDefeated, reschedules every lane from the current distance and
	/// delays the next obstacle by the zone's obstacle interval.
	/// </summary>
	private void CleanupBoss()
	{
		if (GameSession.BossVehicle != null && GameSession.BossVehicle.Health.IsAlive == false)
		{
			GameSession.OnBossDefeated.Fire(GameSession.BossVehicle);
			ResetVehicleSpawn(0.0f);
			ResetObstacleSpawn(GameSession.ActiveZoneFauna.ObstacleSpawnInterval);
		}
	}

	private void ResetObstacleSpawn(float distance)
	{
		nextObstacleSpawn = GameSession.DistanceTravelled + distance;
	}

	/// <summary>
	/// Reschedules each lane whose flag is true to the current distance plus a random zone interval
	/// plus extraDistance; lanes passed false keep their schedule. Lanes beyond index 4 are always
	/// reset. For example, distance 1000, a draw of 250 and extra 400 give 1650. The intervals are
	/// ints, so Random.Range never returns the maximum.
	/// </summary>
	private void ResetVehicleSpawn(float extraDistance,
								  bool laneDisable0 = true,
                                  bool laneDisable1 = true,
		                          bool laneDisable2 = true,
		                          bool laneDisable3 = true,
		                          bool laneDisable4 = true)
	{
		for (int lane = 0; lane < GameConstants.NumLanes; lane++)
		{
			bool laneDisable;
			switch (lane)
			{
				case 0:
					laneDisable = laneDisable0;
					break;
				case 1:
					laneDisable = laneDisable1;
					break;
				case 2:
					laneDisable = laneDisable2;
					break;
				case 3:
					laneDisable = laneDisable3;
					break;
				case 4:
					laneDisable = laneDisable4;
					break;
				default:
					laneDisable = true;
					break;
			}
			
			if (laneDisable)
			{
				nextVehicleSpawn[lane] = GameSession.DistanceTravelled + 
				                         Random.Range(GameSession.ActiveZoneFauna.MinVehicleSpawnInterval, GameSession.ActiveZoneFauna.MaxVehicleSpawnInterval) + 
				                         extraDistance;
			}
		}
	}

	/// <summary>
	/// Filters the cache by the runtime restriction, then picks by weight among templates the
	/// predicate accepts. currentLaneRestriction is set first because the predicate reads it.
	/// Returns null when there is no candidate or the weighted pick yields nothing.
	/// </summary>
	private com.torvinex.pangolin.model.VehicleProfileTO SelectVehicleToSpawn(int lane)
	{
		//get valid candidates from cache
		vehicleCandidatesRuntime.Clear();
		for (int i = 0; i < vehicleCandidatesCache.Count; i++)
		{
			var v = vehicleCandidatesCache[i];
			if (GameSession.CheckSpawnRestrictionRuntime(v.spawnRestriction))
			{
				vehicleCandidatesRuntime.Add(v);
			}
		}

		com.torvinex.pangolin.model.VehicleProfileTO vehicleProfileTO = null;
		if (vehicleCandidatesRuntime.Count > 0)
		{
			currentLaneRestriction = lane;
			var template = GameSessionModel.SelectWeighted(vehicleCandidatesRuntime.Count, selectVehicleGetWeighting, selectVehicleGetItem, selectVehiclePredicate);
			if (template != null)
				vehicleProfileTO = new com.torvinex.pangolin.model.VehicleProfileTO()
				{
					Template = template.id
				};
		}
		return vehicleProfileTO;
	}

	/// <summary>
	/// The vehicle is placed spawnDistance ahead: the amount by which the lane's schedule is still
	/// in the future, or 0. The schedule then moves on by a random interval. For example, schedule
	/// 1200, distance 1000 and interval 300 spawn 200 ahead and set the next spawn at 1500. The
	/// schedule advances even when a pending boss then cancels the spawn.
	/// </summary>
	private VehicleModel SpawnAIVehicle(int lane, com.torvinex.pangolin.config.VehicleTemplate template)
	{
		//calculate the distance on this lane we need for the vehicle to spawn without clipping over other vehicles in the lane
		float spawnDistance = Mathf.Max(0.0f, nextVehicleSpawn[lane] - GameSession.DistanceTravelled);

		//spawn interval is used randomly for each vehicle spawned in its lane - the minimum spacing
		int spawnInterval = Random.Range(GameSession.ActiveZoneFauna.MinVehicleSpawnInterval, GameSession.ActiveZoneFauna.MaxVehicleSpawnInterval);
		nextVehicleSpawn[lane] += spawnInterval;

		if (GameSession.IsBossSpawningOrPending)
			return null;
		
		return SpawnAIVehicleAtDistance(lane, template, spawnDistance);
	}

	/// <summary>
	/// A given template is used as is; null means one is chosen for the lane. delaySpawnInLane adds
	/// the template's nextSpawnDelay to the lane schedule. Obstacle-sequence vehicles pass false,
	/// so they leave lane timing alone.
	/// </summary>
	private VehicleModel SpawnAIVehicleAtDistance(int lane, com.torvinex.pangolin.config.VehicleTemplate template, float spawnDistance, bool delaySpawnInLane = true)
	{
		var profile = template != null ? new com.torvinex.pangolin.model.VehicleProfileTO()
		{
			Template = template.id
		} : SelectVehicleToSpawn(lane); //select a vehicle to spawn

		VehicleModel vehicleModel = null;
		if (profile != null)
		{
			vehicleModel = GameSession.CreateVehicleModel(false, false, profile);
			if (vehicleModel != null)
			{
				if (delaySpawnInLane)
				{
					nextVehicleSpawn[lane] += vehicleModel.Template.nextSpawnDelay;
				}

				// Max and current health both get the session-scaled value, so the vehicle starts
				// at full health.
				float health = GameSession.GetScaledHealth(vehicleModel.Template.health, vehicleModel.Template.healthType);
				vehicleModel.Health.MaxHealth = health;
				vehicleModel.Health.CurrentHealth = health;
				
				//set initial position of the ai based on zone spawn configuration
				if (GameSession.ActiveZoneFauna.SpawnMode == com.torvinex.pangolin.config.AISpawnMode.Random)
				{
					// Lanes 0-4 map to offsets of -2 to 2 lane widths from the centre. For
					// example, lane 3 with width 100 gives -200 + 300 = 100.
					int laneWidth = GameConstants.LaneWidth;
					
					float xPosition = (-(laneWidth * 2) + (lane * laneWidth));
					vehicleModel.Runner.Position = xPosition;
					vehicleModel.Runner.Distance = 2100.0f + spawnDistance;
				}
				else if (GameSession.ActiveZoneFauna.SpawnMode == com.torvinex.pangolin.config.AISpawnMode.RightSideLanes)
				{
					// In side-lane modes the lane sets the distance axis: VerticalLaneStart plus
					// lane times VerticalLaneWidth. spawnDistance shifts the position axis
					// instead.
					float laneWidth = GameConstants.VerticalLaneWidth;
					float startDistance = GameConstants.VerticalLaneStart;
					
					float lanePosition = 0 + (lane * laneWidth);
					float xPosition = -GameConstants.RoadStart;
					vehicleModel.Runner.Position = xPosition + spawnDistance;
					vehicleModel.Runner.Distance = startDistance + lanePosition;
				}
				else if (GameSession.ActiveZoneFauna.SpawnMode == com.torvinex.pangolin.config.AISpawnMode.BottomLanes)
				{
					// Uses the same horizontal lane mapping as Random mode. A larger spawnDistance
					// puts the vehicle at a more negative distance.
					int laneWidth = GameConstants.LaneWidth;
					
					//even though we don't use top/bottom lanes in the player lane and so we 'only' have three lane position we
					//need to align our aggressors horizontally to the same lane setup - meaning they 'thirst and jump' from lane 
					//position -2 to 2
					float lanePositionComponent = (-(laneWidth * 2) + (lane * laneWidth));
					vehicleModel.Runner.Position = lanePositionComponent;
					vehicleModel.Runner.Distance = -500.0f - spawnDistance;
				}
				else if (GameSession.ActiveZoneFauna.SpawnMode == com.torvinex.pangolin.config.AISpawnMode.LeftSideLanes)
				{
					float laneWidth = GameConstants.VerticalLaneWidth;
					float startDistance = GameConstants.VerticalLaneStart;
					
					float lanePosition = 0 + (lane * laneWidth);
					float xPosition = GameConstants.RoadStart;
					// The left-side mode subtracts spawnDistance from RoadStart; the right-side
					// mode adds it to -RoadStart.
					vehicleModel.Runner.Position = xPosition - spawnDistance;
					vehicleModel.Runner.Distance = startDistance + lanePosition;
				}
				
				// SpawnObstaclePendingCheck uses SpawnedLane to tell whether an enemy sits in a
				// disabled lane.
				vehicleModel.SpawnedLane = lane;
				//it's an enemy!
				vehicleModel.Team = Teams.Enemy;
			}
		}

		return vehicleModel;
	}

	/// <summary>
	/// Claims SpawnState, picks a template if none was given, and disables the vehicle lanes the
	/// sequence needs. It waits until enemies leave those lanes, then spawns each item with its
	/// time and distance delays. After claiming the state, its exits set SpawnState back to None; a
	/// zone change at any wait point aborts the sequence.
	/// </summary>
	private System.Collections.IEnumerator SpawnObstacleSequence(com.torvinex.pangolin.config.ObstacleSequenceTemplate template)
	{
		if (GameSession.IsSpawningOrPending) //wait until spawn state is clear
			yield break;

		//set pending state
		GameSession.SpawnState = GameSessionModel.SpawnStates.ObstaclePending;

		//track zone changes - this can invalidate this whole spawn routine while it runs if the player changes zones while its waiting to complete
		int zoneChangeCount = ZoneChangeCount;
		
		if (template == null)
		{
			// Only sequences whose minDistance has been passed are eligible. With none, the next
			// attempt moves one obstacle interval away and the state is released.
			foreach (var t in GameSession.ActiveZoneFauna.Obstacles)
			{
				if (t.minDistance < GameSession.DistanceTravelled)
					tempObstacleSequenceTemplates.Add(t);
			}

			if (tempObstacleSequenceTemplates.Count == 0)
			{
				ResetObstacleSpawn(GameSession.ActiveZoneFauna.ObstacleSpawnInterval);
				GameSession.SpawnState = GameSessionModel.SpawnStates.None;
				yield break;
			}
			
			template = GameSessionModel.SelectWeighted(tempObstacleSequenceTemplates.Count, _tempObstacleSequenceTemplatesGetWeighting, _tempObstacleSequenceTemplatesGetItem);
			tempObstacleSequenceTemplates.Clear();
		}
		
		// work out if we need a flipped version of the sequence
		bool flipSequence = (template.flippable && Random.value < 0.5f);
		
		//re-purpose the spawn state from cars - we hold off any more 
		//spawns till its released
		if (template.disableVehicleSpawningDistance > 0.0f)
		{
			// Flags are written mirrored when flipped: disableLane1 controls index 0 normally and
			// index 4 when flipped. The middle lane is the same either way.
			GameSession.LaneVehicleDisable[0] = (flipSequence == false ? template.disableLane1 : template.disableLane5);
			GameSession.LaneVehicleDisable[1] = (flipSequence == false ? template.disableLane2 : template.disableLane4);
			GameSession.LaneVehicleDisable[2] = template.disableLane3;
			GameSession.LaneVehicleDisable[3] = (flipSequence == false ? template.disableLane4 : template.disableLane2);
			GameSession.LaneVehicleDisable[4] = (flipSequence == false ? template.disableLane5 : template.disableLane1);
		}

		//default to spawn enabled
		GameSession.SpawnState = (SpawnObstaclePendingCheck(template) ? GameSessionModel.SpawnStates.ObstaclePending : GameSessionModel.SpawnStates.ObstacleSpawning);

		//wait until spawning is released again for this path
		while (GameSession.SpawnState == GameSessionModel.SpawnStates.ObstaclePending && zoneChangeCount == ZoneChangeCount)
		{
			//give a frame break
			yield return null;

			// Re-checked every frame. The loop ends when the disabled lanes are clear, which
			// switches the state to ObstacleSpawning, or when the zone changes.
			GameSession.SpawnState = (SpawnObstaclePendingCheck(template) ? GameSessionModel.SpawnStates.ObstaclePending : GameSessionModel.SpawnStates.ObstacleSpawning);
		}

		//re-enable vehicle spawn lanes
		for (int i = 0; i < GameConstants.NumLanes; i++)
		{
			// Lanes are re-enabled here. Later blocking comes from ResetVehicleSpawn pushing the
			// disabled lanes' schedules out by disableVehicleSpawningDistance.
			GameSession.LaneVehicleDisable[i] = false;
		}

		//something changed while we waited to start this sequence (e.g player switched zones)
		//stop now and kill state
		if (zoneChangeCount != ZoneChangeCount)
		{
			GameSession.SpawnState = GameSessionModel.SpawnStates.None;
			yield break;
		}

		//the sequence can start, and we calculate when we will allow another one to be started
		//in the future
		ResetObstacleSpawn(Random.Range(template.minSpawnCooldownDistance, template.maxSpawnCooldownDistance));

		//sequences can also block vehicle spawns while they are 
		//spawning in flow - we need to re-enable those as necessary
		if (template.disableVehicleSpawningDistance > 0.0f)
		{
			// Arguments are reversed when flipped, matching the mirrored LaneVehicleDisable
			// mapping above.
			if (flipSequence != false)
			{
				ResetVehicleSpawn(template.disableVehicleSpawningDistance,
				                  template.disableLane5, template.disableLane4,
				                  template.disableLane3, template.disableLane2,
				                  template.disableLane1);
			}
			else
			{
				ResetVehicleSpawn(template.disableVehicleSpawningDistance,
				                  template.disableLane1, template.disableLane2,
				                  template.disableLane3, template.disableLane4,
				                  template.disableLane5);
			}
		}


		// offset adds up each item's distanceDelay. For example, delays 0, 100 and 50 place items
		// at offsets 0, 100 and 150.
		float offset = 0.0f;

		for (int i = 0; i < template.obstacles.Length; i++)
		{
			com.torvinex.pangolin.config.ObstacleSequenceItem obstacle = template.obstacles[i];
			// The time delay uses WaitForSeconds. The zone is re-checked after it, before anything
			// spawns.
			if (obstacle.timeDelay > 0.0f)
				yield return new WaitForSeconds(obstacle.timeDelay);

			//bail if the zone has changed
			if (zoneChangeCount != ZoneChangeCount)
			{
				GameSession.SpawnState = GameSessionModel.SpawnStates.None;
				yield break;
			}
			
			offset += obstacle.distanceDelay;

			if (obstacle.vehicle != null)
			{
				SpawnVehicleInObstacleSequence(obstacle, flipSequence, offset);
			}
			
			if (obstacle.template != null)
			{
				ObstacleModel obstacleModel = GameSession.CreateObstacleModel(obstacle.template);
				float health = GameSession.GetScaledHealth(obstacle.template.health, obstacle.template.healthType);
				obstacleModel.Health.MaxHealth = health;
				obstacleModel.Health.CurrentHealth = health;

				switch (obstacle.spawnPositionType)
				{
					// FixedPosition treats spawnLane as lane widths from the centre, negated when
					// flipped. PlayerPosition offsets from the player's position. RandomPosition
					// draws within ±2.5 lane widths.
					case com.torvinex.pangolin.config.ObstacleSpawnType.FixedPosition:
						float lane = (flipSequence == false ? obstacle.spawnLane : -obstacle.spawnLane);
						obstacleModel.Flipped = flipSequence;
						obstacleModel.Runner.Position = lane * GameConstants.LaneWidth;
						break;
					case com.torvinex.pangolin.config.ObstacleSpawnType.PlayerPosition:
						float flippedPlayerlane = (flipSequence == false ? obstacle.spawnLane : -obstacle.spawnLane);
						obstacleModel.Runner.Position = GameSession.ActiveVehicle.Runner.Position + (flippedPlayerlane * GameConstants.LaneWidth);
						break;
					case com.torvinex.pangolin.config.ObstacleSpawnType.RandomPosition:
						obstacleModel.Runner.Position = Random.Range(-2.5f, 2.5f) * GameConstants.LaneWidth;
						break;
				}

				if (obstacle.clampToLane)
				{
					// Snaps the position to the nearest lane centre.
					obstacleModel.Runner.Position = clampToLane(obstacleModel.Runner.Position);
				}

				obstacleModel.Runner.Distance = GameConstants.VirtualScreenHeight + obstacle.template.startDistance + offset;
				obstacleModel.FollowSpeed = obstacle.followPlayerSpeed;
				obstacleModel.Buffs.AddBuff(obstacle.template.activeBuff);

			}
		
		}

		// SpawnState stays ObstacleSpawning through all items and their time delays and is
		// released only here.
		GameSession.SpawnState = GameSessionModel.SpawnStates.None;

		//release saving of this obstacle spawn until its finished
		GameSession.TrackSpawnedObstacleSequence(template);
	}

	/// <summary>
	/// Reports whether the sequence must keep waiting. Sequences that disable no vehicle spawning
	/// never wait. If every lane is disabled, it waits while any enemies are active. Otherwise it
	/// waits while an enemy vehicle's spawn lane is disabled; vehicles with a negative SpawnedLane
	/// are ignored.
	/// </summary>
	private bool SpawnObstaclePendingCheck(com.torvinex.pangolin.config.ObstacleSequenceTemplate template)
	{
		if (template.disableVehicleSpawningDistance <= 0.0f)
			return false;
		
		int laneCount = 0;
		for (int l=0; l < GameConstants.NumLanes; l++)
		{
			if(GameSession.LaneVehicleDisable[l])
				++laneCount;
		}
				
		if (laneCount == GameConstants.NumLanes)
			return GameSession.ActiveEnemies > 0;

		for (int i = 0; i < GameSession.Vehicles.Count; i++)
		{
			if (GameSession.Vehicles[i].Team == Teams.Enemy && 
			    GameSession.Vehicles[i].SpawnedLane >= 0 &&
			    GameSession.LaneVehicleDisable[GameSession.Vehicles[i].SpawnedLane])
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Rounds to the nearest multiple of LaneWidth. With width 100, 249 gives 200 and 251 gives
	/// 300. 250 gives 200 because RoundToInt rounds halves to even.
	/// </summary>
	private static float clampToLane(float position)
	{
		return Mathf.RoundToInt(position / GameConstants.LaneWidth) * GameConstants.LaneWidth;
	}

	/// <summary>
	/// Turns the item's lane offset into a lane index by adding 2 and rounding, so offsets -2 to 2
	/// give indices 0-4. It then spawns at the sequence offset without changing the lane schedule.
	/// For example, spawnLane 1 flipped gives -1, which is index 1.
	/// </summary>
	private void SpawnVehicleInObstacleSequence(com.torvinex.pangolin.config.ObstacleSequenceItem obstacle, bool flipSequence, float spawnDistance)
	{
		if (obstacle.vehicle == null)
			return;
		
		float lane = 0.0f;
		
		switch (obstacle.spawnPositionType)
		{
			case com.torvinex.pangolin.config.ObstacleSpawnType.FixedPosition:
				lane = (flipSequence == false ? obstacle.spawnLane : -obstacle.spawnLane);
				break;
			case com.torvinex.pangolin.config.ObstacleSpawnType.PlayerPosition:
				float flippedPlayerlane = (flipSequence == false ? obstacle.spawnLane : -obstacle.spawnLane);
				lane = Mathf.RoundToInt((GameSession.ActiveVehicle.Runner.Position / GameConstants.LaneWidth) + flippedPlayerlane);
				break;
			case com.torvinex.pangolin.config.ObstacleSpawnType.RandomPosition:
				lane = Random.Range(-2.5f, 2.5f);
				break;
		}
		
		//convert lane float to lane int
		int vehicleLane = Mathf.RoundToInt(lane + 2.0f);
		SpawnAIVehicleAtDistance(vehicleLane, obstacle.vehicle, spawnDistance, false);
	}

	/// <summary>
	/// Claims SpawnState as BossPending and picks a boss if none was given. It waits until no
	/// enemies, obstacles or pickups remain and the player is not invulnerable, then creates the
	/// boss. A zone change during the wait aborts the spawn and releases the state.
	/// </summary>
	private System.Collections.IEnumerator SpawnBossSequence(com.torvinex.pangolin.config.VehicleTemplate template, bool isLeagueBoss)
	{
		if (GameSession.IsSpawningOrPending) //wait until spawn state is clear
			yield break;

		//set pending state
		GameSession.SpawnState = GameSessionModel.SpawnStates.BossPending;

		//track zone changes - this can invalidate this whole spawn routine while it runs if the player changes zones while its waiting to complete
		int zoneChangeCount = ZoneChangeCount;

		// Regular bosses raise BossSpawnCount, even if no template is found afterwards.
		if (!isLeagueBoss)
			GameSession.BossSpawnCount++;

		//get the player level and select a boss for it (no templates given)
		float baseLevel = GameSession.ActiveVehicle.Power + GameSession.EnemyPowerMultiplier;

		if (template == null && GameSession.ActiveZoneFauna.Bosses.Length > 0)
		{
			// Candidates are bosses whose level is at most the player's power plus
			// EnemyPowerMultiplier. One is chosen uniformly; the int Random.Range excludes the
			// upper bound, so the index stays in range.
			var candidates = ArrayUtils.FindAll(GameSession.ActiveZoneFauna.Bosses, s => s.level <= baseLevel);
			if (candidates != null && candidates.Length > 0)
				template = candidates[Random.Range(0, candidates.Length)];
		}

		if (template == null)
		{
			GameSession.SpawnState = GameSessionModel.SpawnStates.None;
			yield break;
		}

		//check if we need to wait for things to clear before this boss can spawn - we may have obstacles 
		//and other details we need to clear first.
		Func<bool> pendingCheck = () =>
		                          {
			                          // The boss waits while any enemy, obstacle or pickup is
			                          // still present, or while the player is invulnerable.
			                          return GameSession.ActiveEnemies > 0
			                                 || GameSession.Obstacles.Count > 0
			                                 || GameSession.Pickups.Count > 0
			                                 || GameSession.ActiveVehicle.Health.IsInvulnerable;	
		                          };

		GameSession.SpawnState = (pendingCheck() ? GameSessionModel.SpawnStates.BossPending : GameSessionModel.SpawnStates.BossSpawning);

		//keep waiting until pending boss spawn is complete, or the zone changes
		while (GameSession.SpawnState == GameSessionModel.SpawnStates.BossPending && zoneChangeCount == ZoneChangeCount)
		{
			//give a frame break
			yield return null;

			GameSession.SpawnState = (pendingCheck() ? GameSessionModel.SpawnStates.BossPending : GameSessionModel.SpawnStates.BossSpawning);
		}

		//bail if the zone has changed
		if (zoneChangeCount != ZoneChangeCount || template == null)
		{
			GameSession.SpawnState = GameSessionModel.SpawnStates.None;
			yield break;
		}

		Debug.Log("Spawning boss vehicle " + template.id);
		var profile = new com.torvinex.pangolin.model.VehicleProfileTO()
		{
			Template = template.id
		};

		VehicleModel bossVehicle = GameSession.CreateVehicleModel(false, false, profile);
		
		float health = GameSession.GetScaledHealth(template.health, template.healthType); 

		// The boss starts beyond VirtualScreenHeight by 1.5 times the player's final move speed
		// times the difficulty modifier. For example, speed 400 and modifier 1.2 give 720.
		float distance = GameSession.ActiveVehicle.FinalMoveSpeed * GameSession.FinalDifficultyModifier * 1.5f;

		bossVehicle.Health.MaxHealth = health;
		bossVehicle.Health.CurrentHealth = health;

		bossVehicle.Runner.Position = 0.0f;
		bossVehicle.Runner.Distance = GameConstants.VirtualScreenHeight + distance;
		bossVehicle.Team = Teams.Enemy;

		// Tells the session whether this boss is the league promotion boss.
		GameSession.IsLeaguePromotionBoss = isLeagueBoss;

		//notify systems it's spawned
		GameSession.OnBossSpawned.Fire(bossVehicle);

		GameSession.SpawnState = GameSessionModel.SpawnStates.None;
	}
}
