using com.torvinex.rpc.userservice;

/// <summary>
/// The username stored for the selected environment by a developer login; sent (instead of the
/// install id) with a login by username only, so other logins still go out with the cinta.
/// </summary>
public class UsernameProvider : AuthTokenProvider
{
	private const string USERNAME_KEY = "USERNAME";

	public string Username
	{
		get { return EnvironmentPrefs.GetString(USERNAME_KEY); }
		set
		{
			EnvironmentPrefs.SetString(USERNAME_KEY, value);
			EnvironmentPrefs.Save();
		}
	}

	public override void Populate(AllInOneLoginCommand command)
	{
		string username = Username;
		if (command.LoginBy == LoginBy.USERNAME && !string.IsNullOrEmpty(username))
		{
			command.Username = username;
		}
	}
}
