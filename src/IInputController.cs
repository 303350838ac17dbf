/// <summary>
/// Steers the player's runner, from touches or automatically.
/// </summary>
public interface IInputController : ITickable
{
	void Init(GameSessionModel gameSession);

	RoadRunner Runner { get; }
}
