/// <summary>
/// Marks the per-frame logic object that drives a model.
/// </summary>
public interface IController
{
}
