/// <summary>
/// Per-frame logic of a drone: ticks its model and moves it with its owner until its time runs out.
/// </summary>
public class DroneController : IController, ITickable
{
	public GameSessionModel GameSession;

	public DroneModel Model;

	public virtual void Init(GameSessionModel gameSession, DroneModel drone)
	{
		GameSession = gameSession;
		Model = drone;
	}

	/// <summary>
	/// Ticks the drone's runner, weapons and charge, keeps it beside its owner (even slots on the
	/// left, odd slots on the right, one owner width out) and lets it fly away when its time is up.
	/// </summary>
	public virtual void Tick(float deltaTime)
	{
		Model.TickComponents(deltaTime);

		float side = Model.DroneSlot % 2 == 0 ? -1f : 1f;
		Model.Runner.Position = Model.OwnerRunner.Position + side * Model.Owner.Template.worldSize;
		Model.Runner.Distance = Model.OwnerRunner.Distance;

		Model.Duration -= deltaTime;
		if (Model.Duration <= 0f)
		{
			GameSession.DestroyDroneModel(Model);
		}
	}
}
