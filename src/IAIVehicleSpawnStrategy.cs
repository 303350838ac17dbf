/// <summary>
/// Vehicle spawn strategy set up through Init with the game session and a coroutine runner.
/// </summary>
public interface IAIVehicleSpawnStrategy
{
	void Init(GameSessionModel gameSession, IPangolinCoroutineRunner coroutineRunner);
}
