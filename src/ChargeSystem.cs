using System;
using com.torvinex.pangolin.config;

/// <summary>
/// A drone's charge: fills while racing and, when full, triggers the drone's effect for its owner.
/// Progress runs from 0 to 1.
/// </summary>
public class ChargeSystem : IModelComponent
{
	public float Progress { get; private set; }

	GameSessionModel gameSession;
	int level;
	DroneChargeSystemItem template;
	VehicleModel owner;

	public void Init(GameSessionModel gameSession, int level, DroneChargeSystemItem template, VehicleModel owner)
	{
		this.gameSession = gameSession;
		this.level = level;
		this.template = template;
		this.owner = owner;
		Progress = 0f;
	}

	public void PoolReset()
	{
		gameSession = null;
		level = 0;
		template = null;
		owner = null;
		Progress = 0f;
	}

	public void Tick(float deltaTime)
	{
		// The charge rate and the effect of a full charge are race rules (race job).
		throw new NotImplementedException();
	}
}
