/// <summary>
/// A projectile in flight.
/// </summary>
public class ProjectileModel
{
	public ITickable Controller { get; set; }
}
