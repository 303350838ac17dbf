using System;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using UnityEngine;

/// <summary>
/// Data for one pooled vehicle (the player's, an enemy, a boss or a transformation) with the
/// components its controller ticks.
/// </summary>
public class VehicleModel : BaseModel<VehicleProfileTO, BaseVehicleController>, ICollidable, IDodgeable, ITeamMember, IRoadRunner, IIdentifiable
{
	public readonly RoadRunner runner = new RoadRunner();

	public readonly Buffable Buffs = new Buffable();

	public readonly Health Health = new Health();

	public readonly WeaponSystem Weapons = new WeaponSystem();

	public readonly Command<bool> OnActiveChanged = new Command<bool>();

	public readonly Command<VehicleModel> OnDestroyed = new Command<VehicleModel>();

	public DroneModel[] Drones = new DroneModel[0];

	private bool _IsActive = true;

	public GameSessionModel GameSession { get; private set; }

	public VehicleTemplate Template { get; set; }

	public ZoneTemplate HomeZoneTemplate { get; set; }

	public bool IsPlayer { get; set; }

	public bool IsTransformation { get; set; }

	public Teams Team { get; set; }

	/// <summary>
	/// Lane the spawner put the vehicle in; -1 when it was not spawned into a lane.
	/// </summary>
	public int SpawnedLane = -1;

	public RoadRunner Runner
	{
		get { return runner; }
	}

	public bool IsActive
	{
		get { return _IsActive; }
		set
		{
			if (_IsActive != value)
			{
				_IsActive = value;
				OnActiveChanged.Fire(value);
			}
		}
	}

	/// <summary>
	/// Template speed plus the flat buff bonus, times the buff multiplier (as for obstacles).
	/// </summary>
	public float FinalMoveSpeed
	{
		get { return (Template.speed + Buffs.SpeedBonus) * Buffs.SpeedModifier; }
	}

	/// <summary>
	/// The vehicle's strength as the boss selection compares it with boss levels: its template's
	/// level.
	/// </summary>
	public float Power
	{
		get { return Template.level; }
	}

	public void Init(GameSessionModel gameSession)
	{
		GameSession = gameSession;
		Runner.PoolReset();
		Weapons.Init(GameSession, this, Template.weaponSystem != null ? Template.weaponSystem.weaponHardpoints : null, Runner);
		Health.Init();
		Buffs.Init(Health);
		Components.Add(Runner);
		Components.Add(Health);
		Components.Add(Buffs);
		Components.Add(Weapons);
	}

	public override void PoolReset()
	{
		base.PoolReset();
		GameSession = null;
		Runner.PoolReset();
		Health.PoolReset();
		Buffs.PoolReset();
		Weapons.PoolReset();
		OnActiveChanged.ClearListeners();
		OnDestroyed.ClearListeners();
		Drones = new DroneModel[0];
		_IsActive = true;
		Template = null;
		HomeZoneTemplate = null;
		IsPlayer = false;
		IsTransformation = false;
		Team = Teams.Friendly;
		SpawnedLane = -1;
	}

	/// <summary>
	/// Level of the vehicle's upgrade of this type, or -1 when it has none.
	/// </summary>
	public int GetUpgradeLevel(UpgradeType type)
	{
		if (Definition == null)
		{
			return -1;
		}
		for (int i = 0; i < Definition.Upgrades.Length; ++i)
		{
			if (Definition.Upgrades[i].upgradeType == type)
			{
				return Definition.Upgrades[i].level;
			}
		}
		return -1;
	}

	public bool IsUpgradeUnlocked(UpgradeType type)
	{
		return GetUpgradeLevel(type) >= 0;
	}

	public void AddDrone(DroneModel drone, int slot)
	{
		if (slot >= Drones.Length)
		{
			Array.Resize(ref Drones, slot + 1);
		}
		Drones[slot] = drone;
	}

	public void RemoveDrone(DroneModel drone)
	{
		for (int i = 0; i < Drones.Length; i++)
		{
			if (Drones[i] == drone)
			{
				Drones[i] = null;
			}
		}
	}

	public void OnCollision(ICollidable other)
	{
		Controller.HandleCollision(other);
	}

	/// <summary>
	/// A near miss of the player's vehicle counts the obstacle's dodge stat.
	/// </summary>
	public void OnDodge(IDodgeable other, Vector3 position)
	{
		ObstacleModel obstacle = other as ObstacleModel;
		if (IsPlayer && obstacle != null && obstacle.Definition.DodgedStat != StatType.None)
		{
			GameSession.Player.Stats.Add(obstacle.Definition.DodgedStat);
		}
	}

	public DamageSource GetDamageSource()
	{
		return new DamageSource
		{
			type = DamageSources.Collision,
			id = (Template != null) ? Template.id : null
		};
	}
}
