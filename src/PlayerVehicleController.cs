/*
 * Runs the player's vehicle each tick while it is active and the session is Playing. It fires the
 * vehicle's and drones' usable hardpoints, follows the input runner, and adds forward movement to
 * the session's distance totals. Buffs add and remove their mission tag on the player's stats.
 * Touching a pickup collects it, and touching an obstacle deals its damage and applies its on-hit
 * buff.
 */
using UnityEngine;
using com.torvinex.pangolin.config;

/// <summary>
/// Drives the player's vehicle from the session's input controller: it steers with the input,
/// fires its weapons and drones, collects pickups and is destroyed only by damage.
/// </summary>
public class PlayerVehicleController : BaseVehicleController {
	/// <summary>
	/// Velocity state that SmoothDamp reads and writes. It must persist from tick to tick; a fresh
	/// zero each call would restart the easing every frame.
	/// </summary>
	float handlingDistance;

	public PlayerVehicleController ( IInputController playerInput ) {
		PlayerInput = playerInput;
	}

	public IInputController PlayerInput { get; private set; }

	protected override void OnBuffActivated ( BuffTemplate buff ) {
		GameSession.Player.Stats.AddTag ( buff.missionTag );
	}

	protected override void OnBuffDeactivated ( BuffTemplate buff ) {
		if ( buff.screenWipe )
			GameSession.ScreenWipe ( Model, Buffs.Piercing );
		GameSession.Player.Stats.RemoveTag ( buff.missionTag );
	}

	public override void Tick ( float deltaTime ) {
		base.Tick ( deltaTime );

		if ( !Model.IsActive || GameSession.State != GameSessionModel.GameState.Playing ) {
			return;
		}

		// weapons, then the drones', each hardpoint at its upgrade's level
		if ( Model.Health.IsAlive && Model.Template.weaponSystem != null ) {
			var hardpoints = Model.Template.weaponSystem.weaponHardpoints;
			for ( int i = 0; i < hardpoints.Length; i++ ) {
				// A transformation fires every hardpoint, even one whose upgrade the vehicle has
				// not unlocked.
				if ( Model.IsTransformation || Model.IsUpgradeUnlocked ( hardpoints[i].upgradeRef ) ) {
					Model.Weapons.TryShoot ( GameSession, hardpoints[i], Model.Weapons.GetWeapon ( i, Model.GetUpgradeLevel ( hardpoints[i].upgradeRef ) ),
						hardpoints[i].affectedByBuffs ? Buffs : null, Model.Runner.Distance, Model.Runner.Position );
				}
			}
			foreach ( var drone in Model.Drones ) {
				for ( int i = 0; drone != null && i < drone.Template.weaponHardpoints.Length; i++ ) {
					var hardpoint = drone.Template.weaponHardpoints[i];
					drone.Weapons.TryShoot ( GameSession, hardpoint, drone.Weapons.GetWeapon ( i, drone.GetUpgradeLevel ( hardpoint.upgradeRef ) ),
						hardpoint.affectedByBuffs ? Buffs : null, drone.runner.Distance, drone.runner.Position );
				}
			}
		}

		// steer with the input; the car moves up the screen while the touch is held
		Model.Runner.Position = PlayerInput.Runner.Position * Model.Template.handlingMultiplier;
		Model.Runner.LateralSpeed = PlayerInput.Runner.LateralSpeed;
		// Distance lags the input's and reaches it over roughly 0.25 seconds.
		Model.Runner.Distance = Mathf.SmoothDamp ( Model.Runner.Distance, PlayerInput.Runner.Distance, ref handlingDistance, 0.25f );

		var forwardMovement = FinalMoveSpeed * GameSession.FinalDifficultyModifier * deltaTime;
		GameSession.DistanceTravelled += forwardMovement;
		GameSession.DeltaTravelledAccumulator += forwardMovement;
		// Stats gain whole 10-unit steps and keep the remainder. For example, 9.5 + 0.8 = 10.3
		// adds 10 and leaves 0.3. Exactly 10 waits, because the test is strictly greater.
		if ( GameSession.DeltaTravelledAccumulator > 10f ) {
			App.Instance.Profile.Stats.Add ( StatType.DistanceTravelled, 10L );
			GameSession.DeltaTravelledAccumulator -= 10f;
		}

		if ( !Model.Health.IsAlive ) {
			PlayerInput.CleanTimescale ();
			GameSession.DestroyVehicleModel ( Model );
		}
	}

	public override void HandleCollision ( ICollidable other ) {
		base.HandleCollision ( other );

		if ( other is PickupModel ) {
			CollectPickup ( (PickupModel)other );
		} else if ( other is ObstacleModel ) {
			var obstacle = (ObstacleModel)other;
			// The obstacle's damage is scaled by its own damage modifier, and its on-hit buff is
			// added after the damage.
			Health.TakeDamage ( obstacle.Definition.damage * obstacle.Buffs.DamageModifier, obstacle.GetDamageSource (), obstacle.Buffs.Piercing );
			Buffs.AddBuff ( obstacle.Definition.onHitBuff );
		}
	}
}
