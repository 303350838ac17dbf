/// <summary>
/// Anything the race loop advances once per frame.
/// </summary>
public interface ITickable
{
	void Tick(float deltaTime);
}
