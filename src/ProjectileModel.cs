using com.torvinex.pangolin.config;
using UnityEngine;

/// <summary>
/// A projectile in flight: a shot of a weapon with the attacker's buffs, on the road and heading
/// along Direction. It hits the first vehicle or obstacle of another team it touches.
/// </summary>
public class ProjectileModel : ICollidable, IRoadRunner, ITeamMember, IIdentifiable
{
	public readonly RoadRunner runner = new RoadRunner();

	public WeaponTemplate Weapon;

	public Buffable Buffs;

	public Vector2 Direction;

	public bool Spent;

	public uint InstanceId { get; set; }

	public Teams Team { get; set; }

	public ITickable Controller { get; set; }

	public RoadRunner Runner
	{
		get { return runner; }
	}

	/// <summary>
	/// Width of the projectile's hit box on the road.
	/// </summary>
	public float Size
	{
		get { return Weapon.projectile != null ? Weapon.projectile.worldSize : 0f; }
	}

	/// <summary>
	/// The weapon's damage times the attacker's damage modifier.
	/// </summary>
	public float Damage
	{
		get { return Weapon.damage * (Buffs == null ? 1f : Buffs.DamageModifier); }
	}

	public bool Piercing
	{
		get { return Buffs != null && Buffs.Piercing; }
	}

	/// <summary>
	/// A projectile is spent by its first hit.
	/// </summary>
	public void OnCollision(ICollidable other)
	{
		Spent = true;
	}

	public DamageSource GetDamageSource()
	{
		return new DamageSource
		{
			type = DamageSources.Projectile,
			id = (Weapon != null) ? Weapon.id : null
		};
	}
}
