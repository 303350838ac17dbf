using System;
using com.torvinex.pangolin.config;

/// <summary>
/// A drone's charge: fills while racing and, when full, shields its owner.
/// Progress runs from 0 to 1.
/// </summary>
public class ChargeSystem : IModelComponent
{
	public float Progress { get; private set; }

	int level;
	DroneChargeSystemItem template;
	VehicleModel owner;

	public void Init(GameSessionModel gameSession, int level, DroneChargeSystemItem template, VehicleModel owner)
	{
		this.level = level;
		this.template = template;
		this.owner = owner;
		Progress = 0f;
	}

	public void PoolReset()
	{
		level = 0;
		template = null;
		owner = null;
		Progress = 0f;
	}

	/// <summary>
	/// The charge fills in the template's chargeTime at upgrade level 0, each level adding the base
	/// rate again. Full, it puts a shield on the owner and starts again; while the owner's shield is
	/// still up it stays full.
	/// </summary>
	public void Tick(float deltaTime)
	{
		Progress = Math.Min(1f, Progress + deltaTime * (1 + Math.Max(0, level)) / template.chargeTime);
		if (Progress >= 1f && !owner.Health.HasShield)
		{
			owner.Health.ActivateShield();
			Progress = 0f;
		}
	}
}
