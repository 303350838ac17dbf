using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameRunner : MonoBehaviour
{
	private ViewManager ViewManager;
	private ICameraController CameraController;
	public GameSessionModel GameSession { get; private set; }

	private float difficultyBonusVelocity;
	private float difficultyModifierVelocity;

	private List<ITickable> TickableEntities = new List<ITickable>();
	private List<ILateTickable> LateTickableEntities = new List<ILateTickable>();

	public IEnumerator CreateGame (PlayerProfile player, IPangolinCoroutineRunner coroutineRunner, com.torvinex.pangolin.config.PlayerBuffTemplate[] playerBuffTemplates, App.RaceSettingOverrides raceSettingOverride = null)
	{
		// Time scale is reset here because a previous race may have left it changed by
		// fast-forward or the stage-clear tween.
		Time.timeScale = 1f;

		GameSession = new GameSessionModel(player, playerBuffTemplates, raceSettingOverride);
		GameSession.OnRoadChunkCreated.AddListener(OnRoadChunkCreated);
		GameSession.OnRoadChunkDestroyed.AddListener(OnRoadChunkDestroyed);
		GameSession.OnRoadOverlayCreated.AddListener(OnRoadOverlayCreated);
		GameSession.OnRoadOverlayDestroyed.AddListener(OnRoadOverlayDestroyed);
		GameSession.OnVehicleCreated.AddListener(OnVehicleCreated);
		GameSession.OnVehicleDestroyed.AddListener(OnVehicleDestroyed);
		GameSession.OnDroneCreated.AddListener(OnDroneCreated);
		GameSession.OnDroneDestroyed.AddListener(OnDroneDestroyed);
		GameSession.OnProjectileCreated.AddListener(OnProjectileCreated);
		GameSession.OnProjectileDestroyed.AddListener(OnProjectileDestroyed);
		GameSession.OnPickupCreated.AddListener(OnPickupCreated);
		GameSession.OnPickupDestroyed.AddListener(OnPickupDestroyed);
		GameSession.OnObstacleCreated.AddListener(OnObstacleCreated);
		GameSession.OnObstacleDestroyed.AddListener(OnObstacleDestroyed);
		GameSession.OnStateChanged.AddListener(OnStateChanged);
		GameSession.OnPlayerSpawned.AddListener(OnPlayerSpawned);

		GameObject ViewManagerGO = new GameObject("ViewManager",
			typeof(ViewManager));
		ViewManager = ViewManagerGO.GetComponent<ViewManager>();
		ViewManager.Init(GameSession);

		if (GameSession == null)
		{
			App.DebugLog("GameSession = null");
		}

		CameraController = new FixedCameraController(GameSession, Camera.main);

		// Initialise the player input controller
		GameSession.InputController = new PlayerInputController();
		GameSession.InputController.Init(GameSession);
		TickableEntities.Add(GameSession.InputController);

		// Initialisation is spread over frames, one yield after each system. Systems created later
		// can rely on the ones created earlier already being set up.
		yield return null;

		GameSession.WorldBuilderStrategy = new WorldBuilderStrategy();
		GameSession.RivalTracking = new RivalTracker();
		GameSession.AIVehicleSpawnStrategy = new AIVehicleSpawnStrategy();
		GameSession.PickupSpawnStrategy = new PickupSpawnerStrategy();

		// Initialise the world builder
		GameSession.WorldBuilderStrategy.Init(GameSession, coroutineRunner);
		TickableEntities.Add(GameSession.WorldBuilderStrategy);

		yield return null;

		// Initialise the rival tracker
		GameSession.RivalTracking.Init(GameSession, App.Instance.Network.LeagueRoom);
		TickableEntities.Add(GameSession.RivalTracking);

		yield return null;

		// Initialize the vehicle spawn strategy
		GameSession.AIVehicleSpawnStrategy.Init(GameSession, coroutineRunner);
		TickableEntities.Add(GameSession.AIVehicleSpawnStrategy);

		yield return null;
		GameSession.PickupSpawnStrategy.Init(GameSession, coroutineRunner);
		TickableEntities.Add(GameSession.PickupSpawnStrategy);

		yield return null;
		// Initialize the score tracker
		GameSession.ScoreTracking = new ScoreTracker();
		GameSession.ScoreTracking.Init(GameSession);
		TickableEntities.Add(GameSession.ScoreTracking);

		yield return null;

		// The player is spawned only after the spawn strategies and score tracker exist, and the
		// HUDs are loaded only after spawning.
		GameSession.SpawnPlayer();

		yield return null;

		yield return null;

		LoadHUDs();
		LoadOverlays();

		// Setting Starting is the hand-off to RunGame, which loops until this state changes.
		GameSession.State = GameSessionModel.GameState.Starting;

		yield return null;
	}

	/// <summary>
	/// Only Finished is handled here, so end-of-game stats are pushed once per change to that
	/// state.
	/// </summary>
	void OnStateChanged(GameSessionModel.GameState state)
	{
		switch (state)
		{
			case GameSessionModel.GameState.Finished:
				PushEndGameStats();
				break;
		}
	}

	private void LoadHUDs()
	{
		LoadHUD<StartingHUD>("UIPrefabs/HUD/StartingHUD");
		LoadHUD<PlayingHUD>("UIPrefabs/HUD/PlayingHUD");
		LoadHUD<StageClearedHUD>("UIPrefabs/HUD/StageClearedHUD");
		LoadHUD<ContinueHUD>("UIPrefabs/HUD/ContinueHUD");
		LoadHUD<MissionHUD>("UIPrefabs/HUD/MissionHUD");
		LoadHUD<FinishedHUD>("UIPrefabs/HUD/FinishedHUD");
	}

	private void LoadOverlays()
	{
		LoadOverlay<OverlayWidget>("UIPrefabs/HUD/ScreenFlashOverlay");
		LoadOverlay<MissionCompleteOverlay>("UIPrefabs/HUD/MissionCompleteOverlay");
		if (FeatureFlags.Bosses)
		{
			LoadOverlay<BossOverlay>("UIPrefabs/HUD/BossOverlay");
		}
		LoadOverlay<LeagueBossOverlay>("UIPrefabs/HUD/LeagueBossOverlay");
		if (FeatureFlags.Rivals)
		{
			LoadOverlay<RivalAppearsOverlay>("UIPrefabs/HUD/RivalAppearsOverlay");
		}
		LoadOverlay<NextZoneOverlay>("UIPrefabs/HUD/NextZoneOverlay");
		
		if (FeatureFlags.Transformations)
		{
			LoadOverlay<TransformationOverlay>("UIPrefabs/HUD/TransformationOverlay");
			LoadOverlay<TransformationEndOverlay>("UIPrefabs/HUD/TransformationEndOverlay");
		}
	}

	/// <summary>
	/// The prefab is loaded from Resources, added to the HUD root, and bound to this session. This
	/// needs GameSession to be already set.
	/// </summary>
	private void LoadHUD<T>(string name) where T : BaseHUD
	{
		T uiObject = Resources.Load<T>(name);
		T baseHUD = App.Instance.RootUI.AddPrefabToHud<T>(uiObject);

		baseHUD.Init(GameSession);
	}

	private void LoadOverlay<T>(string name) where T : OverlayWidget
	{
		T uiObject = Resources.Load<T>(name);
		T overlay = App.Instance.RootUI.AddPrefabToHud<T>(uiObject);

		overlay.Init(GameSession);
	}
#region Game life-cycle methods
	protected void OnDestroy()
	{
		GameSession.OnRoadChunkCreated.RemoveListener(OnRoadChunkCreated);
		GameSession.OnRoadChunkDestroyed.RemoveListener(OnRoadChunkDestroyed);
		GameSession.OnRoadOverlayCreated.RemoveListener(OnRoadOverlayCreated);
		GameSession.OnRoadOverlayDestroyed.RemoveListener(OnRoadOverlayDestroyed);
		GameSession.OnVehicleCreated.RemoveListener(OnVehicleCreated);
		GameSession.OnVehicleDestroyed.RemoveListener(OnVehicleDestroyed);
		GameSession.OnDroneCreated.RemoveListener(OnDroneCreated);
		GameSession.OnDroneDestroyed.RemoveListener(OnDroneDestroyed);
		GameSession.OnProjectileCreated.RemoveListener(OnProjectileCreated);
		GameSession.OnProjectileDestroyed.RemoveListener(OnProjectileDestroyed);
		GameSession.OnPickupCreated.RemoveListener(OnPickupCreated);
		GameSession.OnPickupDestroyed.RemoveListener(OnPickupDestroyed);
	}

	public IEnumerator RunGame() {

		if (GameSession.Player.Events.ActiveEvent != null)
		{
			SetCurrentEventVehicleSharedMaterial();
		}
		CalculateEstimatedScores();
		GameSession.Player.EventBus.Fire(new com.torvinex.pangolin.events.GameReadyEvent
            {
                gameSessionModel = GameSession,
            });
			
		// Wait for the race to start...
		while (GameSession.State == GameSessionModel.GameState.Starting)
		{
			float dt = Time.deltaTime;
			// Tick the world simulation
			if (GameSession.WorldBuilderStrategy != null)
			{
				GameSession.WorldBuilderStrategy.Tick(dt);
			}
			if (GameSession.ActiveVehicle != null)
			{
				GameSession.ActiveVehicle.Controller.Tick(dt);
			}
			
			ViewManager.Tick(dt);
			CameraController.LateTick(dt);
			
			yield return null;
		}

		// AddMissingComponent reuses an existing recorder. It is reset and enabled for each life,
		// and its stats are sent after each exit from the play loop.
		Util.FramerateRecorder frameCounter = this.gameObject.AddMissingComponent<Util.FramerateRecorder>();
		GameSession.Player.EventBus.Fire(new com.torvinex.pangolin.events.GameStartedEvent
            {
                gameSessionModel = GameSession,
            });

		GameSession.SessionResources.EventBus.AddListener<com.torvinex.pangolin.events.ResourceAddedEvent>(OnResourceAdded);
		GameSession.StartTime = Time.time;
		GameSession.DriveTime = 0;

        bool fastForwardMode = false;
        bool invulnerableMode = false;
        // Create the invulnerable buff template for this race.
        com.torvinex.pangolin.config.BuffTemplate invulnerableTemplate = MakeInvulnerableBuff();

        GameSession.Player.RaceBoosts.ApplySelectedBoosts(GameSession);

		while (GameSession.State == GameSessionModel.GameState.Playing)
		{
			frameCounter.Reset();
			frameCounter.enabled = true;
			// The inner loop runs the race until the state changes or the player dies. The outer
			// loop repeats it after a paid continue puts the state back to Playing.
			while (GameSession.State == GameSessionModel.GameState.Playing)
			{
				CheckFastForwardMode(ref fastForwardMode, ref invulnerableMode, invulnerableTemplate);
				
				if (App.CheatKeyDown(KeyCode.K))
				{
					GameSession.ActiveVehicle.Health.Kill(new DamageSource
                    {
						type = "UNITY_K", 
						id = "KEY"
                    }, true);
				}

				// Time since the last frame
				float dt = Time.deltaTime;

				// Increment the drive time
				GameSession.DriveTime += dt;
				// Drive time is stored in milliseconds, so a 16.7 ms frame (dt = 0.0167) adds 16.
				// The fraction is dropped on every frame.
				GameSession.Player.Stats.Add(com.torvinex.pangolin.config.StatType.TimeRacing, (long)(dt * 1000));

				// Tick the entities in our scene
				for (int i = 0; i < TickableEntities.Count; i++)
				{
					TickableEntities[i].Tick(dt);
				}

				// Tick the scene
				GameSession.Tick(dt);

				// Tick the late tickers
				for (int i = 0; i < LateTickableEntities.Count; i++)
				{
					LateTickableEntities[i].LateTick(dt);
				}

				ViewManager.Tick(dt);
				CameraController.LateTick(dt);


				/****** Here lies the difficulty ramping ******/
				com.torvinex.pangolin.config.ZoneTemplate zone = GameSession.ActiveZoneTemplate;

				// Upper bound for the speed difficulty ramping.
				float maxSpeedDifficulty = 1 + (zone.speedDifficultyIncreaseFactor * 50f);

				// Smooth the buff difficulty bonus/modifier
				GameSession.BuffDifficultyBonus = Mathf.SmoothDamp(
					GameSession.BuffDifficultyBonus,
					GameSession.ActiveVehicle.Buffs.DifficultyBonus,
					ref difficultyBonusVelocity,
					0.2f);
				GameSession.BuffDifficultyModifier = Mathf.SmoothDamp(
					GameSession.BuffDifficultyModifier,
					GameSession.ActiveVehicle.Buffs.DifficultyModifier,
					ref difficultyModifierVelocity,
					0.2f);

				// Update the enemy power and speed scaling, boss zones cancel this out.
				if (GameSession.BossVehicle == null)
				{
					// Update enemy power scaling.
					if (zone.enemyDifficulty == com.torvinex.pangolin.config.DifficultyType.Ramping)
					{
						GameSession.EnemyDifficultyScaling += dt;
						// This grows exponentially with time spent outside boss fights. With a
						// factor of 1.01 and 10 s of scaling, the result is 1.01^11 ≈ 1.116. A
						// factor below 1 makes enemies weaker over time.
						GameSession.EnemyPowerMultiplier = Mathf.Pow(zone.enemyDifficultyFactor, 1 + GameSession.EnemyDifficultyScaling);
					}
					else if (zone.enemyDifficulty == com.torvinex.pangolin.config.DifficultyType.Fixed)
					{
						GameSession.EnemyPowerMultiplier = zone.enemyDifficultyFixed;
					}

					// Update vehicle speed scaling.
					if (zone.speedDifficulty == com.torvinex.pangolin.config.DifficultyType.Ramping)
					{
						GameSession.SpeedDifficultyScaling += dt;

						// The ramped part of the speed multiplier never exceeds maxSpeedDifficulty.
						GameSession.SpeedDifficultyMultiplier = 1 + Mathf.Min((zone.speedDifficultyIncreaseFactor * GameSession.SpeedDifficultyScaling), maxSpeedDifficulty);

					}
					else if (zone.speedDifficulty == com.torvinex.pangolin.config.DifficultyType.Fixed)
					{
						GameSession.SpeedDifficultyMultiplier = zone.speedDifficultyFixed;
					}

					// Update vehicle spawn and pickup weighting.
					GameSession.VehicleWeightingScale += dt;

					// Zone Progression
					GameSession.NextZoneTraveller = GameSession.NextZoneTraveller + (0.006666667f * dt);
				}

				// Cheat to skip bosses/next zone icons
				if (App.CheatKeyDown(KeyCode.N))
				{
					GameSession.NextZoneTraveller++;
				}

				// Death breaks out while the state is still Playing. That is how the code below
				// tells a death (continue offer) apart from a stage clear (state already
				// StageComplete).
				if (!GameSession.PlayerVehicle.Health.IsAlive)
				{
					break;
				}

				yield return null;
			}
			frameCounter.enabled = false;
			Dictionary<string, object> stats = frameCounter.GetStats();
			LogSetup.SendPerformanceData("gamefps", stats);

			// This stat is added every time the inner loop exits, including when it exits for a
			// stage clear.
			GameSession.Player.Stats.Add(com.torvinex.pangolin.config.StatType.TimesDied);

			Time.timeScale = 1f;

			if (GameSession.State == GameSessionModel.GameState.Playing)
			{
				// This one-second pause shows the death before the continue offer appears.
				yield return new WaitForSeconds(1.0f);

				com.torvinex.pangolin.config.Resource continueCost = GameSession.GetCurrentContinueCost();
				// The race ends only when the player can neither pay the continue cost nor be
				// offered a purchase for it.
				if (!GameSession.Player.Resources.CanAfford(continueCost) && !InsufficentFundsDialog.CanPromptPurchase(continueCost))
				{
					GameSession.State = GameSessionModel.GameState.Finished;
				}
				else
				{
					GameSession.State = GameSessionModel.GameState.Continue;

					// During the continue prompt, only the views and the camera tick, so the world
					// stays still until the HUD changes the state.
					while (GameSession.State == GameSessionModel.GameState.Continue)
					{
						float dt = Time.deltaTime;
						
						ViewManager.Tick(dt);
						CameraController.LateTick(dt);
						
						yield return null;
					}

					// Continue stats and boosts apply only when the prompt ended by resuming play,
					// not when it ended by finishing the race.
					if (GameSession.State == GameSessionModel.GameState.Playing)
					{
						GameSession.Player.Stats.Add(com.torvinex.pangolin.config.StatType.Continues);
						GameSession.Player.RaceBoosts.ApplySelectedBoostsForContinue(GameSession);
					}
				}
			}
			else if (GameSession.State == GameSessionModel.GameState.StageComplete)
			{
				GameSession.OnScreenFlash.Fire();

				// Pin the drivers to the same position
				GameSession.InputController.Runner.Position = 0;
				GameSession.ActiveVehicle.Runner.Position = 0;

				// Zoom the camera into the player
				CameraController = new ZoomCameraController(GameSession, Camera.main, 1.35f, 0.4f);

				Time.timeScale = 1;

				// From() makes this tween start time scale at 0.1 and ease back to its current
				// value of 1, which is why time scale is reset to 1 just before it. InExpo keeps
				// the slow-motion longest at the start.
				DOTween.To(() => Time.timeScale, (a) => Time.timeScale = a, 0.1f, 0.35f).From().SetEase(Ease.InExpo);
				// After a 0.8 s delay, the speed multiplier eases to 0 over 0.95 s, so the road
				// comes to a stop while the stage-clear loop keeps ticking.
				DOTween.To(() => GameSession.SpeedDifficultyMultiplier, a => GameSession.SpeedDifficultyMultiplier = a, 0, 0.95f)
					.SetEase(Ease.InOutQuad).SetDelay(0.8f);

				// The stage-clear loop ticks the world builder and the active controller directly,
				// as well as through the tickable list. It does not call GameSession.Tick, so the
				// race simulation and the difficulty ramp stay paused.
				while (GameSession.State == GameSessionModel.GameState.StageComplete)
				{
					float dt = Time.deltaTime;

					// Tick the world simulation
					if (GameSession.WorldBuilderStrategy != null)
					{
						GameSession.WorldBuilderStrategy.Tick(dt);
					}

					if (GameSession.ActiveVehicle != null)
					{
						GameSession.ActiveVehicle.Controller.Tick(dt);
					}

					// Tick the entities in our scene
					for (int i = 0; i < TickableEntities.Count; i++)
					{
						TickableEntities[i].Tick(dt);
					}
					for (int i = 0; i < LateTickableEntities.Count; i++)
					{
						LateTickableEntities[i].LateTick(dt);
					}

					ViewManager.Tick(dt);
					CameraController.LateTick(dt);

					yield return null;
				}
			}
		}

		// The listener is removed before the end-of-race screens, so resources granted there are
		// not counted as earned during the race.
		GameSession.SessionResources.EventBus.RemoveListener<com.torvinex.pangolin.events.ResourceAddedEvent>(OnResourceAdded);
		PangolinAnalytics.TrackRaceEnd(GameSession);

		// After the race, the views and camera keep running through the mission, interstitial and
		// finished screens. GameEndedEvent fires only once the state leaves all three.
		while (GameSession.State == GameSessionModel.GameState.Missions ||
				GameSession.State == GameSessionModel.GameState.Intersitial ||
				GameSession.State == GameSessionModel.GameState.Finished)
		{
			float dt = Time.deltaTime;

			ViewManager.Tick(dt);
			CameraController.LateTick(dt);

			yield return null;
		}

		App.Instance.Profile.EventBus.Fire(new com.torvinex.pangolin.events.GameEndedEvent
            {
                gameSessionModel = GameSession,
            });
	}
	
	private void SetCurrentEventVehicleSharedMaterial()
	{
		var eventData = GameConfigHandler.Instance.Data.GetEventDatabaseById(App.Instance.Profile.Events.ActiveEvent.ActiveEvent);
		if (eventData == null)
		{
			return;
		}
		
		// Changing the shared material affects every renderer that uses it, not only this prefab.
		var vehicleRenderer = ResourceCache.Load<SpriteRenderer>(eventData.EventVehiclePrefab);

		// If the texture name is empty, the material is left unchanged.
		if(!string.IsNullOrEmpty(eventData.CarTexture))
		{
			TextureUtils.UpdateCustomMaterial(
				vehicleRenderer.sharedMaterial,
				ResourceCache.Load<Texture>(eventData.CarTexture),
				UnityStringUtils.GetColorFromHexString(eventData.Colour1),
				UnityStringUtils.GetColorFromHexString(eventData.Colour2),
				UnityStringUtils.GetColorFromHexString(eventData.Colour3));
		}
	}

	/// <summary>
	/// Fast-forward is edge-triggered. Time scale 4 and the buff are applied only on the frame the
	/// key becomes held, and undone only on the frame it is released.
	/// </summary>
	private void CheckFastForwardMode(ref bool fastForwardMode, ref bool invulnerableMode, com.torvinex.pangolin.config.BuffTemplate invulnerableTemplate)
	{
		bool invulCheck = App.CheatKeyDown(KeyCode.I);
		if (invulCheck)
		{
			invulnerableMode = !invulnerableMode;

			if (invulnerableMode)
			{
				GameSession.PlayerVehicle.Buffs.AddBuff(invulnerableTemplate);
			}
			else
			{
				GameSession.PlayerVehicle.Buffs.RemoveBuff(invulnerableTemplate);
			}
		}

        bool ffCheck = App.CheatKeyHeld(KeyCode.Tab);
        if (ffCheck && !fastForwardMode)
        {
            Time.timeScale = 4;
            GameSession.PlayerVehicle.Buffs.AddBuff(invulnerableTemplate);
		}
        else if (!ffCheck)
        {
            if (fastForwardMode)
            {
                Time.timeScale = 1;
				GameSession.PlayerVehicle.Buffs.RemoveBuff(invulnerableTemplate);
			}
		}

		// This stores the held state so the next frame can detect a press or a release.
		fastForwardMode = ffCheck;
	}

	private static com.torvinex.pangolin.config.BuffTemplate MakeInvulnerableBuff()
	{
		com.torvinex.pangolin.config.BuffTemplate invulnerableTemplate = new com.torvinex.pangolin.config.BuffTemplate()
        {
            invulnerable = true,
            lifeTimeType = com.torvinex.pangolin.config.BuffLifetimeType.Permanent
        };
		return invulnerableTemplate;
	}

	private static void CalculateEstimatedScores()
	{
	}

	private void OnResourceAdded(com.torvinex.pangolin.events.ResourceAddedEvent ev)
	{
		com.torvinex.pangolin.config.ResourceType type = ev.type;
		int delta = ev.delta;
		
		PlayerStats stats = App.Instance.Profile.Stats;
		// Resource types not listed here are ignored.
		switch (type)
		{
			case com.torvinex.pangolin.config.ResourceType.PremiumCurrency:
				stats.Add(com.torvinex.pangolin.config.StatType.PremiumCurrencyEarned, delta);
				break;
			case com.torvinex.pangolin.config.ResourceType.SoftCurrency1:
				stats.Add(com.torvinex.pangolin.config.StatType.SoftCurrency1Earned, delta);
				break;
			case com.torvinex.pangolin.config.ResourceType.PickupCurrency1:
				stats.Add(com.torvinex.pangolin.config.StatType.PickupCurrency1Amount, delta);
				break;
			case com.torvinex.pangolin.config.ResourceType.Xp:
				stats.Add(com.torvinex.pangolin.config.StatType.XPEarned, delta);
				break;
			case com.torvinex.pangolin.config.ResourceType.SoftCurrency2:
				stats.Add(com.torvinex.pangolin.config.StatType.SoftCurrency2Earned, delta);
				break;
		}
	}

	void OnPlayerSpawned(VehicleModel player)
	{
		// The HasTrigger check stops the death listener from being added twice when the same
		// vehicle model is spawned again.
		if (!player.Health.OnDeath.HasTrigger(OnPlayerDeath))
		{
			player.Health.OnDeath.AddListener(OnPlayerDeath);
		}
	}
	
	void OnPlayerDeath(DamageSource damageSource)
	{
		PangolinAnalytics.TrackRaceDeath(GameSession, damageSource);
	}
	
	void PushEndGameStats()
	{
		GameSession.Player.Stats.Add(com.torvinex.pangolin.config.StatType.GamesPlayed);
		GameSession.Player.UpdateScoreStats(GameSession.TotalScore);
		// The distance travelled this session is subtracted from both countdown stats.
		GameSession.Player.Stats.Add(com.torvinex.pangolin.config.StatType.DistanceToBoss, -(long)GameSession.DistanceTravelled);
		GameSession.Player.Stats.Add(com.torvinex.pangolin.config.StatType.DistanceToTransformation, -(long)GameSession.DistanceTravelled);
		
		// Max distance for the race (the Race scope; Session runs on across races)
		long travelled = GameSession.Player.Stats.Get(com.torvinex.pangolin.config.StatType.DistanceTravelled, com.torvinex.pangolin.config.StatScopeType.Race);
		// The predicate keeps only a new maximum. A race value that is equal or smaller leaves
		// the stored stat unchanged.
		GameSession.Player.Stats.Set(
			com.torvinex.pangolin.config.StatType.MaxDistanceTravelled,
			travelled,
			(long current) => travelled > current
		);
		
		// Max kills for the race
		long kills = GameSession.Player.Stats.Get(com.torvinex.pangolin.config.StatType.VehiclesDestroyed, com.torvinex.pangolin.config.StatScopeType.Race);
		GameSession.Player.Stats.Set(
			com.torvinex.pangolin.config.StatType.MaxVehiclesDestroyed,
			kills,
			(long current) => kills > current
		);
	}
#endregion

#region RoadChunk and Road Overlay callbacks
	private void OnRoadChunkCreated(RoadChunkModel roadChunk)
	{
	}

	private void OnRoadChunkDestroyed(RoadChunkModel roadChunk)
	{
	}

	private void OnRoadOverlayCreated(RoadChunkModel roadChunk)
	{
	}

	private void OnRoadOverlayDestroyed(RoadChunkModel roadChunk)
	{
	}
#endregion

#region Vehicle callbacks
	private void OnVehicleCreated(VehicleModel vehicle)
	{
		TickableEntities.Add(vehicle.Controller);
	}

	private void OnVehicleDestroyed(VehicleModel vehicle)
	{
		TickableEntities.Remove(vehicle.Controller);
	}
#endregion

#region Drone callbacks
	private void OnDroneCreated(DroneModel drone)
	{
		TickableEntities.Add(drone.Controller);
	}

	private void OnDroneDestroyed(DroneModel drone)
	{
		TickableEntities.Remove(drone.Controller);
	}
#endregion

#region Projectile callbacks
	private void OnProjectileCreated(ProjectileModel bullet)
	{
		TickableEntities.Add(bullet.Controller);
	}

	private void OnProjectileDestroyed(ProjectileModel bullet)
	{
		TickableEntities.Remove(bullet.Controller);
	}
#endregion

#region Pickup callbacks
	private void OnPickupCreated(PickupModel pickup)
	{
		TickableEntities.Add(pickup.Controller);
	}

	private void OnPickupDestroyed(PickupModel pickup)
	{
		TickableEntities.Remove(pickup.Controller);
	}
#endregion

#region Obstacle callbacks
	private void OnObstacleCreated(ObstacleModel obstacle)
	{
		TickableEntities.Add(obstacle.Controller);
	}

	private void OnObstacleDestroyed(ObstacleModel obstacle)
	{
		TickableEntities.Remove(obstacle.Controller);
	}
#endregion

#region Debugging
	/// <summary>
	/// Draws reference lines 40 units wide at z = 0 and at z = 1600 in the scene view.
	/// </summary>
	protected void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Vector3 from = new Vector3(-20f, 0f, 0f);
		Vector3 to = new Vector3(20f, 0f, 0f);

		Gizmos.DrawLine(from, to);

		from.z = 1600f;
		to.z = 1600f;

		Gizmos.DrawLine(from, to);
	}
#endregion
}
