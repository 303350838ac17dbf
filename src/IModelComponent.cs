/// <summary>
/// A part of a model (runner, health, buffs, weapons...) ticked with it.
/// </summary>
public interface IModelComponent
{
	void Tick(float deltaTime);
}
