/// <summary>
/// Reports which of the Teams values the object belongs to.
/// </summary>
public interface ITeamMember
{
	Teams Team { get; }
}
