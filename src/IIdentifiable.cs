/// <summary>
/// Exposes an unsigned instance id that can only be read.
/// </summary>
public interface IIdentifiable
{
	uint InstanceId { get; }
}
