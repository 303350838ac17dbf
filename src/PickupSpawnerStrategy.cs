using System;

/// <summary>
/// Puts pickups on the road and reports them spawned (with the runner that dropped them) and
/// collected.
/// </summary>
public class PickupSpawnerStrategy : ITickable
{
	public readonly Command<PickupModel, IRoadRunner> OnPickupSpawned = new Command<PickupModel, IRoadRunner>();
	public readonly Command<PickupModel, IRoadRunner> OnPickupCollected = new Command<PickupModel, IRoadRunner>();

	private GameSessionModel GameSession;
	private IPangolinCoroutineRunner CoroutineRunner;

	public void Init(GameSessionModel gameSession, IPangolinCoroutineRunner coroutineRunner)
	{
		GameSession = gameSession;
		CoroutineRunner = coroutineRunner;
	}

	/// <summary>
	/// When and what pickups appear is the race's pickup rule.
	/// </summary>
	public void Tick(float deltaTime)
	{
		throw new NotImplementedException();
	}
}
