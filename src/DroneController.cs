using System;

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

	public virtual void Tick(float deltaTime)
	{
		// Following the owner and flying away when Duration runs out are race rules (race job).
		throw new NotImplementedException();
	}
}
