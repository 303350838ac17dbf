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
	/// Damage from lasers, projectiles and other vehicles is the race's collision rule.
	/// </summary>
	public virtual void HandleCollision(ICollidable other)
	{
		throw new NotImplementedException();
	}

	protected virtual void OnBuffActivated(BuffTemplate buff)
	{
	}

	protected virtual void OnBuffDeactivated(BuffTemplate buff)
	{
	}

	/// <summary>
	/// What a pickup gives the vehicle is the race's pickup rule.
	/// </summary>
	protected void CollectPickup(PickupModel pickup)
	{
		throw new NotImplementedException();
	}
}
