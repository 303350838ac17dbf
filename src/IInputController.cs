/// <summary>
/// Steers the player's runner, from touches or automatically.
/// </summary>
public interface IInputController : ITickable
{
	void Init(GameSessionModel gameSession);

	RoadRunner Runner { get; }

	/// <summary>
	/// Puts back the normal time scale the input may have slowed.
	/// </summary>
	void CleanTimescale();
}
