using System;
using com.torvinex.pangolin.config;

/// <summary>
/// Per-frame logic shared by every vehicle: ticks the model's components and hears its buffs come
/// and go. Subclasses drive movement, firing and collisions.
/// </summary>
public class BaseVehicleController : IController, ITickable
{
	public GameSessionModel GameSession;

	public VehicleModel Model;

	public Buffable Buffs
	{
		get { return Model.Buffs; }
	}

	public Health Health
	{
		get { return Model.Health; }
	}

	public float FinalMoveSpeed
	{
		get { return Model.FinalMoveSpeed; }
	}

	public virtual void Init(GameSessionModel gameSession, VehicleModel vehicle)
	{
		GameSession = gameSession;
		Model = vehicle;
		Buffs.OnBuffActivatedEvent.AddListener(OnBuffActivated);
		Buffs.OnBuffDeactivatedEvent.AddListener(OnBuffDeactivated);
	}

	public virtual void CleanUp()
	{
		Buffs.OnBuffActivatedEvent.RemoveListener(OnBuffActivated);
		Buffs.OnBuffDeactivatedEvent.RemoveListener(OnBuffDeactivated);
	}

	public virtual void Tick(float deltaTime)
	{
		Model.TickComponents(deltaTime);
	}

	/// <summary>
	/// A laser or projectile deals its weapon's damage times the attacker's damage modifier.
	/// Pickups and obstacles are the subclasses' to handle.
	/// </summary>
	public virtual void HandleCollision(ICollidable other)
	{
		WeaponSystem.LaserBeamShot laser = other as WeaponSystem.LaserBeamShot;
		if (laser != null)
		{
			float modifier = laser.WeaponBuffs == null ? 1f : laser.WeaponBuffs.DamageModifier;
			Health.TakeDamage(laser.WeaponTemplate.damage * modifier, laser.GetDamageSource(), laser.WeaponBuffs != null && laser.WeaponBuffs.Piercing);
		}

		ProjectileModel projectile = other as ProjectileModel;
		if (projectile != null)
		{
			Health.TakeDamage(projectile.Damage, projectile.GetDamageSource(), projectile.Piercing);
		}
	}

	protected virtual void OnBuffActivated(BuffTemplate buff)
	{
	}

	protected virtual void OnBuffDeactivated(BuffTemplate buff)
	{
	}

	/// <summary>
	/// A pickup gives the race the resource of its level for the player's upgrade; XP is counted
	/// by the spawn strategy when the pickup reports itself collected.
	/// </summary>
	protected void CollectPickup(PickupModel pickup)
	{
		PickupLevelItem[] levels = pickup.Definition.pickupLevels;
		if (levels == null || levels.Length == 0)
		{
			return;
		}
		int level = Math.Max(0, Math.Min(GameSession.Player.GetUpgradeLevel(pickup.Definition.upgradeRef), levels.Length - 1));
		Resource resource = levels[level].resource;
		if (resource != null && resource.type != ResourceType.Xp)
		{
			GameSession.SessionResources.Add(resource.type, resource.amount);
		}
	}
}
