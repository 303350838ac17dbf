/// <summary>
/// Moves a projectile at its speed and takes it off the road once spent or off the screen.
/// </summary>
public class ProjectileController : IController, ITickable
{
	public GameSessionModel GameSession;

	public ProjectileModel Model;

	public ProjectileController(GameSessionModel gameSession, ProjectileModel projectile)
	{
		GameSession = gameSession;
		Model = projectile;
	}

	public void Tick(float deltaTime)
	{
		float speed = Model.Weapon.projectile != null ? Model.Weapon.projectile.speed : 0f;
		Model.Runner.Position += Model.Direction.x * speed * deltaTime;
		Model.Runner.Distance += Model.Direction.y * speed * deltaTime;

		bool offRoad = Model.Runner.Distance < -Model.Size || Model.Runner.Distance > GameConstants.VirtualScreenHeight + Model.Size
			|| Model.Runner.Position < -GameConstants.RoadWidth || Model.Runner.Position > GameConstants.RoadWidth;
		if (Model.Spent || offRoad || speed <= 0f)
		{
			GameSession.DestroyProjectileModel(Model);
		}
	}
}
