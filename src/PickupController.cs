/// <summary>
/// Carries a pickup down the road with the active vehicle's speed and drops it once past the bottom.
/// </summary>
public class PickupController : IController, ITickable
{
	public GameSessionModel GameSession;

	public PickupModel Model;

	public PickupController(GameSessionModel gameSession, PickupModel pickup)
	{
		GameSession = gameSession;
		Model = pickup;
	}

	public void Tick(float deltaTime)
	{
		Model.Runner.Distance -= GameSession.ActiveVehicle.FinalMoveSpeed * GameSession.FinalDifficultyModifier * deltaTime;
		if (Model.Runner.Distance < -Model.Size)
		{
			GameSession.DestroyPickupModel(Model);
		}
	}
}
