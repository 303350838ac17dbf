/// <summary>
/// The username stored for the selected environment by a developer login; sent instead of the
/// install id when present.
/// </summary>
public class UsernameProvider : AuthTokenProvider
{
	private const string USERNAME_KEY = "USERNAME";

	public override void Populate(AllInOneLoginCommand command)
	{
		string username = EnvironmentPrefs.GetString(USERNAME_KEY);
		if (!string.IsNullOrEmpty(username))
		{
			command.Username = username;
		}
	}
}
