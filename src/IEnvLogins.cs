using System.Collections.Generic;

/// <summary>
/// The login environments the client knows, by environment name.
/// </summary>
public interface IEnvLogins
{
	bool IsStartOffline { get; }
	LoginConfig DefaultLogin { get; }
	Dictionary<string, LoginConfig> EnvironmentLogins { get; }
}
