/// <summary>
/// A three-way side label; Friendly is the default value, zero.
/// </summary>
public enum Teams
{
	Friendly,
	Player,
	Enemy
}
