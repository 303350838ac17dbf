using Pangolin;
using UnityEngine;
using com.torvinex.pangolin.config;

public class AutoPlayVehicleController : BaseVehicleController {
	float handlingVelocity;
	float handlingDistance;

	public AutoPlayVehicleController (IInputController playerInput) {
		PlayerInput = playerInput as AutoPlayInputController;
	}

	public AutoPlayInputController PlayerInput { get; private set; }

	public override void Init ( GameSessionModel gameSession, VehicleModel vehicle ) {
		base.Init ( gameSession, vehicle );

		GameSession.WorldBuilderStrategy.OnRoadChunkPassed.AddListener ( OnRoadChunkPassed );
		GameSession.WorldBuilderStrategy.OnZoneChanged.AddListener ( OnZoneChanged );

		GameSession.OnTransformationSpawned.AddListener ( OnTransformationSpawned );

		// Ordinary vehicles start inactive with no zone and switch on once a chunk in the active
		// zone passes; transformations with a forced zone wait for a chunk of that zone.
		if ( !Model.IsTransformation ) {
			Model.IsActive = false;
			Model.HomeZoneTemplate = null;
		} else if ( Model.IsTransformation && Model.Template.forcedZoneChange != null ) {
			Model.IsActive = false;
			Model.HomeZoneTemplate = Model.Template.forcedZoneChange;
		}
	}

	public override void CleanUp () {
		base.CleanUp ();

		GameSession.WorldBuilderStrategy.OnRoadChunkPassed.RemoveListener ( OnRoadChunkPassed );
		GameSession.WorldBuilderStrategy.OnZoneChanged.RemoveListener ( OnZoneChanged );

		GameSession.OnTransformationSpawned.RemoveListener ( OnTransformationSpawned );
	}

	void OnZoneChanged ( ZoneTemplate zone, WorldBuilderStrategy.ZoneNotifyTypes notify ) {
		if ( Model.IsTransformation && notify == WorldBuilderStrategy.ZoneNotifyTypes.Vehicle )
			Model.HomeZoneTemplate = zone;
	}

	void OnTransformationSpawned ( VehicleModel model ) {
		// When a transformation is spawned deactivate the normal vehicle
		if ( !Model.IsTransformation ) {
			Model.IsActive = false;
		}
	}

	// Normally you would want activation to depend on when the vehicle spawns
	// This is handled differently to match the existing implementations of vehicles
	void OnRoadChunkPassed ( RoadChunkModel chunk ) {
		// If the input vehicle was not a transformation, do we have an active transformation vehicle? If so, do not do any active checks
		if ( !Model.IsTransformation && GameSession.ActiveVehicle.IsTransformation ) {
			// While a transformation is the active vehicle, the ordinary vehicle keeps its state.
			return;
		}

		// What is the assigned zone at the time of checking the active or inactive state
		// If we are in the wrong zone, set the model's home zone
		if ( !Model.IsTransformation && Model.HomeZoneTemplate != GameSession.ActiveZoneTemplate ) {
			Model.HomeZoneTemplate = GameSession.ActiveZoneTemplate;
		}

		// If the latest road chunk has this zone and model is not active then activate
		if ( chunk.Zone == Model.HomeZoneTemplate && !Model.IsActive ) {
			Model.IsActive = true;
		}
	}

	protected override void OnBuffActivated ( BuffTemplate buff ) {
		base.OnBuffActivated ( buff );
		GameSession.Player.Stats.AddTag ( buff.missionTag );
	}

	protected override void OnBuffDeactivated ( BuffTemplate buff ) {
		base.OnBuffDeactivated ( buff );

		if ( buff.screenWipe )
			GameSession.ScreenWipe ( Model, Buffs.Piercing );

		GameSession.Player.Stats.RemoveTag ( buff.missionTag );
	}

	public override void Tick ( float deltaTime ) {
		base.Tick ( deltaTime );

		if ( !Model.IsActive || GameSession.State != GameSessionModel.GameState.Playing ) {
			return;
		}

		if ( Model.Health.IsAlive ) {
			// Automatic runs end on their own: the vehicle is killed once drive time passes 20
			// seconds.
			if ( GameSession.DriveTime > 20f ) {
				Model.Health.Kill ( new DamageSource () );
			}
		}

		// weapons
		if ( Model.Health.IsAlive && Model.Template.weaponSystem != null ) {

			// for each possible hardpoint
			for ( int wpi = 0; wpi < Model.Template.weaponSystem.weaponHardpoints.Length; wpi++ ) {
				// Ordinary vehicles fire only from unlocked hardpoints; transformations fire from
				// all of them.
				if ( !Model.IsTransformation && !Model.IsUpgradeUnlocked ( Model.Template.weaponSystem.weaponHardpoints[wpi].upgradeRef ) ) {
					continue;
				}

				// get the upgrade level
				var upgradeLevel = Model.GetUpgradeLevel ( Model.Template.weaponSystem.weaponHardpoints[wpi].upgradeRef );

				// attempt to fire
				var buffable = !Model.Template.weaponSystem.weaponHardpoints[wpi].affectedByBuffs? null : Model.Buffs;
				Model.Weapons.TryShoot ( GameSession, Model.Template.weaponSystem.weaponHardpoints[wpi],
					Model.Weapons.GetWeapon ( wpi, upgradeLevel ), buffable, Model.Runner.Distance, Model.Runner.Position );
			}

			// drones, if any
			for ( int di = 0; di < Model.Drones.Length; di++ ) {
				var drone = Model.Drones[di];
				if ( drone != null ) {

					// for each possible hardpoint
					for ( int dwpi = 0; dwpi < drone.Template.weaponHardpoints.Length; dwpi++ ) {

						// get the upgrade level
						var dupgradeLevel = drone.GetUpgradeLevel ( drone.Template.weaponHardpoints[dwpi].upgradeRef );

						// attempt to fire
						var buffable = !drone.Template.weaponHardpoints[dwpi].affectedByBuffs? null : Model.Buffs;
						drone.Weapons.TryShoot ( GameSession, drone.Template.weaponHardpoints[dwpi],
							drone.Weapons.GetWeapon ( dwpi, dupgradeLevel ), buffable, drone.runner.Distance, drone.runner.Position );
					}
				}
			}
		}

		// lateral handling
		if ( Model.Template.handlingDirection == HandlingDirection.Forward ) {
			switch ( Model.Template.handlingType ) {
				case HandlingType.Simple:
					Model.Runner.Position = Mathf.SmoothDamp ( Model.Runner.Position, Model.Template.handlingPosition, ref handlingVelocity, 0.25f );
					break;
				case HandlingType.Input:
					Model.Runner.Position = PlayerInput.Runner.Position * Model.Template.handlingMultiplier;
					Model.Runner.LateralSpeed = PlayerInput.Runner.LateralSpeed;
					break;
			}
			// Distance movement is always relative to the twister :(
			Model.Runner.Distance = Mathf.SmoothDamp ( Model.Runner.Distance, PlayerInput.Runner.Distance, ref handlingDistance, 0.25f );
		} else if ( Model.Template.handlingDirection == HandlingDirection.Vertical ) {
			// Maps the input's normalised x around 0.5, scaled by handlingMultiplier, then into
			// units along a 1600-wide span centred for the vehicle size, e.g. x 0.5 gives 800
			// minus half worldSize.
			var distance = ( ( PlayerInput.Runner.Normalised.x - 0.5f ) * Model.Template.handlingMultiplier ) + 0.5f;
			var distanceByUnits = distance * GameConstants.VirtualScreenHeight - Model.Template.worldSize * 0.5f;

			switch ( Model.Template.handlingType ) {
				case HandlingType.Simple:
					Model.Runner.Distance = Mathf.SmoothDamp ( Model.Runner.Distance, Model.Template.handlingPosition, ref handlingVelocity, 0.25f );
					Model.Runner.Position = 0f;
					break;
				case HandlingType.Input:
					Model.Runner.Distance = distanceByUnits;
					Model.Runner.LateralSpeed = PlayerInput.Runner.LateralSpeed;
					Model.Runner.Position = Model.Template.playerDriveDistance;
					break;
			}
		}

		// move forward
		var forwardMovement = FinalMoveSpeed * GameSession.FinalDifficultyModifier * deltaTime;
		GameSession.DistanceTravelled += forwardMovement;
		GameSession.DeltaTravelledAccumulator += forwardMovement;

		// Track total distance travelled
		if ( GameSession.DeltaTravelledAccumulator > 10f ) {
			// Update the profile stat 
			App.Instance.Profile.Stats.Add ( StatType.DistanceTravelled, 10L );
			// Move down the accumulator by the amount added to the profile
			GameSession.DeltaTravelledAccumulator -= 10f;
		}

		// when the vehicle is destroyed, any attached drone is destroyed - and when the drone is destroyed, the vehicle is destroyed too
		if ( !Model.Health.IsAlive ) {
			// A dead vehicle is removed in the same tick it dies.
			PlayerInput.CleanTimescale ();
			GameSession.DestroyVehicleModel ( Model );
		}
	}

	public override void HandleCollision ( ICollidable other ) {
		base.HandleCollision ( other );

		// Inactive vehicles still get the base collision handling but skip pickups and obstacle
		// damage.
		if ( !Model.IsActive )
			return;

		if ( other is PickupModel ) {
			var pickup = other as PickupModel;
			CollectPickup ( pickup );
		} else if ( other is ObstacleModel ) {
			var obstacleModel = other as ObstacleModel;
			Health.TakeDamage ( obstacleModel.Definition.damage * obstacleModel.Buffs.DamageModifier, obstacleModel.GetDamageSource (), obstacleModel.Buffs.Piercing );
			Buffs.AddBuff ( obstacleModel.Definition.onHitBuff );

			// A portal obstacle fires a zone change tagged as coming from an obstacle, which
			// OnZoneChanged ignores for home zones.
			if ( obstacleModel.Definition.portalDestination != null ) {
				GameSession.WorldBuilderStrategy.OnZoneChanged.Fire ( obstacleModel.Definition.portalDestination, WorldBuilderStrategy.ZoneNotifyTypes.Obstacle );
			}
		}
	}
}
