/// <summary>
/// Pooled model with a settable instance id and a PoolReset call.
/// </summary>
public interface IPoolableModel
{
	uint InstanceId { get; set; }

	void PoolReset();
}
