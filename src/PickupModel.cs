using System;
using com.torvinex.pangolin.config;

/// <summary>
/// A pickup on the road.
/// </summary>
public class PickupModel : ICollidable
{
	public PickupTemplate Definition { get; set; }

	public ITickable Controller { get; set; }

	public void OnCollision(ICollidable other)
	{
		throw new NotImplementedException();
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
