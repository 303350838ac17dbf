/// <summary>
/// Exposes a RoadRunner, the type IInputController also exposes as Runner.
/// </summary>
public interface IRoadRunner
{
	RoadRunner Runner { get; }
}
