using com.torvinex.pangolin.model;

/// <summary>
/// The player's alliance membership. The profile holds no alliance data, so there is nothing to
/// load or save.
/// </summary>
public class PlayerAlliance : IProfileComponent
{
	public PlayerAlliance(PlayerProfile profile)
	{
	}

	/// <summary>
	/// Called once at start-up, before any profile is loaded. There is no alliance service to
	/// register with.
	/// </summary>
	public static void SetupAllianceRegistry()
	{
	}

	public void PopulateFromTO(UserProfileTO userProfile)
	{
	}

	public void PopulateToTO(UserProfileTO userProfile)
	{
	}

	public void Dispose()
	{
	}
}
