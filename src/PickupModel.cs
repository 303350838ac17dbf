using com.torvinex.pangolin.config;

/// <summary>
/// A pickup on the road. The active vehicle collects it by touching it.
/// </summary>
public class PickupModel : ICollidable, IRoadRunner
{
	public readonly RoadRunner runner = new RoadRunner();

	public PickupTemplate Definition { get; set; }

	public GameSessionModel GameSession { get; set; }

	public ITickable Controller { get; set; }

	public RoadRunner Runner
	{
		get { return runner; }
	}

	/// <summary>
	/// Width of the pickup's box on the road.
	/// </summary>
	public float Size
	{
		get { return Definition.worldSize; }
	}

	/// <summary>
	/// Touching the vehicle ends the pickup: it is reported collected and leaves the road.
	/// </summary>
	public void OnCollision(ICollidable other)
	{
		if (other is VehicleModel)
		{
			GameSession.PickupSpawnStrategy.OnPickupCollected.Fire(this, (VehicleModel)other);
			GameSession.DestroyPickupModel(this);
		}
	}

	public DamageSource GetDamageSource()
	{
		return new DamageSource
		{
			type = DamageSources.Pickup,
			id = (Definition != null) ? Definition.id : null
		};
	}
}
