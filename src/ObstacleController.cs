/*
 * Drives one obstacle per tick: it advances the obstacle's components, fires its weapons, moves it
 * down the road and toward the player's lane, keeps its foreshadow marker in step, and removes it
 * once dead. Collisions reported by the view or the model become session collision calls, a kill
 * and an on-hit buff. Init must run before Tick, and PoolReset drops the session and model
 * references when the controller returns to the pool.
 */
using com.torvinex.pangolin.config;
using UnityEngine;

public class ObstacleController : IController, IPoolableModel, ITickable, IIdentifiable
{
	public GameSessionModel GameSession;

	public ObstacleModel Model;

	public Buffable Buffs
	{
		get
		{
			return this.Model.Buffs;
		}
	}

	public Health Health
	{
		get
		{
			return this.Model.Health;
		}
	}

	public float FinalMoveSpeed
	{
		get
		{
			// The flat bonus is added before the multiplier: base 4, bonus 1 and modifier 1.5 give
			// 7.5.
			return (this.Model.Definition.movementSpeed + this.Buffs.SpeedBonus) * this.Buffs.SpeedModifier;
		}
	}

	public virtual void Init(GameSessionModel gameSession, ObstacleModel obstacle)
	{
		this.GameSession = gameSession;
		this.Model = obstacle;
	}

	public virtual void CleanUp()
	{
	}

	public uint InstanceId { get; set; }

    public void PoolReset()
	{
		this.GameSession = null;
		this.Model = null;
	}

	public virtual void Tick(float deltaTime)
	{
		this.Model.TickComponents(deltaTime);
		for (int i = 0; i < this.Model.Definition.weaponHardpoints.Length; i++)
		{
			// Hardpoints not flagged as affected by buffs pass null, so their shots ignore this
			// obstacle's buffs.
			Buffable attackerBuffs = (!this.Model.Definition.weaponHardpoints[i].affectedByBuffs) ? null : this.Buffs;
			this.Model.Weapons.TryShoot(this.GameSession, this.Model.Definition.weaponHardpoints[i], this.Model.Weapons.GetWeapon(i, 0), attackerBuffs, this.Model.Runner.Distance, this.Model.Runner.Position);
		}
		// Road-relative obstacles also close in by the vehicle's speed scaled by difficulty. Own
		// speed 2, vehicle speed 10 and difficulty 1.2 give 14 units per second.
		if (this.Model.Definition.speedRelativeToRoad)
		{
			this.Model.Runner.Distance -= (this.FinalMoveSpeed + this.GameSession.ActiveVehicle.FinalMoveSpeed * this.GameSession.FinalDifficultyModifier) * deltaTime;
		}
		else
		{
			this.Model.Runner.Distance -= this.FinalMoveSpeed * deltaTime;
		}
		// Lane-following only happens with a positive follow speed and while the obstacle is at or
		// beyond the foreshadow distance plus the lock offset. MoveTowards caps each step at
		// FollowSpeed times deltaTime.
		if (this.Model.FollowSpeed > 0f && this.Model.Runner.Distance >= this.Model.ForeshadowRunner.Distance + this.Model.Definition.lockOffset)
		{
			this.Model.Runner.Position = Mathf.MoveTowards(this.Model.Runner.Position, this.GameSession.ActiveVehicle.Runner.Position, this.Model.FollowSpeed * deltaTime);
		}
		// Camera foreshadow stays at a fixed offset distance, while World foreshadow sits ahead of
		// the obstacle by the offset. Other types leave the foreshadow runner unchanged.
		switch (this.Model.Definition.foreshadowType)
		{
		case ForeshadowType.Camera:
			this.Model.ForeshadowRunner.Distance = this.Model.Definition.foreshadowOffset;
			this.Model.ForeshadowRunner.Position = this.Model.Runner.Position;
			break;
		case ForeshadowType.World:
			this.Model.ForeshadowRunner.Distance = this.Model.Runner.Distance + this.Model.Definition.foreshadowOffset;
			this.Model.ForeshadowRunner.Position = this.Model.Runner.Position;
			break;
		}
		if (!this.Model.Health.IsAlive)
		{
			this.GameSession.DestroyObstacleModel(this.Model);
		}
	}

	public virtual void CollisionEventFromView(VehicleModel otherVehicle, Vector3 point)
	{
		// Only hits on the session's active vehicle are passed on.
		if (otherVehicle == this.GameSession.ActiveVehicle)
		{
			this.GameSession.CollisionObstacleHitsVehicle(this.Model, otherVehicle, point);
		}
	}

	public virtual void HandleCollision(ICollidable other)
	{
		if (other is VehicleModel)
		{
			VehicleModel vehicleModel = other as VehicleModel;
			// Any vehicle collision kills the obstacle outright, using the vehicle's damage source
			// and piercing.
			this.Health.Kill(vehicleModel.GetDamageSource(), vehicleModel.Buffs.Piercing);
			if (vehicleModel.Template.weaponSystem != null)
			{
				this.Buffs.AddBuff(vehicleModel.Template.weaponSystem.onHitBuff);
			}
		}
	}
}
