/// <summary>
/// Receives collisions with another collidable and supplies a DamageSource for them.
/// </summary>
public interface ICollidable
{
	void OnCollision(ICollidable other);

	DamageSource GetDamageSource();
}
