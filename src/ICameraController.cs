/// <summary>
/// Camera logic advanced through LateTick with the frame's elapsed time.
/// </summary>
public interface ICameraController
{
	void LateTick(float deltaTime);
}
