/// <summary>
/// What dealt damage: a kind (see DamageSources) and the id of the template behind it.
/// </summary>
public class DamageSource
{
	public string type;
	public string id;
}
