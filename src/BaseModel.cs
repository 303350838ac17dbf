using System.Collections.Generic;

/// <summary>
/// Base of the pooled race models: the definition it was made from, the controller that drives it
/// and the components ticked with it. PoolReset clears the component list, so Init can add them
/// again on reuse.
/// </summary>
public abstract class BaseModel<TDefinition, TController> : IPoolableModel
{
	public readonly List<IModelComponent> Components = new List<IModelComponent>();

	public TDefinition Definition { get; set; }

	public TController Controller { get; set; }

	public uint InstanceId { get; set; }

	public void TickComponents(float deltaTime)
	{
		for (int i = 0; i < Components.Count; i++)
		{
			Components[i].Tick(deltaTime);
		}
	}

	public virtual void PoolReset()
	{
		Components.Clear();
	}
}
