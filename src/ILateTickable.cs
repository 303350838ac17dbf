/// <summary>
/// Advanced after every ITickable of the frame (cameras).
/// </summary>
public interface ILateTickable
{
	void LateTick(float deltaTime);
}
