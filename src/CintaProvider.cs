/// <summary>
/// The install id (cinta) of this device for the selected environment. It is sent with the login
/// and replaced by the one the server returns; a pending restore id waits here across the restart
/// that applies it.
/// </summary>
public class CintaProvider : AuthTokenProvider
{
	private const string CINTA_KEY = "CINTA";
	private const string PENDING_RESTORE_CINTA_KEY = "PENDING_RESTORE_CINTA";

	public string Cinta
	{
		get { return EnvironmentPrefs.GetString(CINTA_KEY); }
		set
		{
			EnvironmentPrefs.SetString(CINTA_KEY, value);
			EnvironmentPrefs.Save();
		}
	}

	/// <summary>
	/// Null or empty removes it.
	/// </summary>
	public static string PendingRestoreCinta
	{
		get { return EnvironmentPrefs.GetString(PENDING_RESTORE_CINTA_KEY); }
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				EnvironmentPrefs.DeleteKey(PENDING_RESTORE_CINTA_KEY);
			}
			else
			{
				EnvironmentPrefs.SetString(PENDING_RESTORE_CINTA_KEY, value);
			}
		}
	}

	public static void ClearCinta()
	{
		EnvironmentPrefs.DeleteKey(CINTA_KEY);
		EnvironmentPrefs.Save();
	}

	/// <summary>
	/// During an account recovery the login goes out with the recovered cinta; the sync makes it
	/// the stored one once that account's profile is loaded.
	/// </summary>
	public override void Populate(AllInOneLoginCommand command)
	{
		string restoreCinta = PendingRestoreCinta;
		command.Cinta = string.IsNullOrEmpty(restoreCinta) ? Cinta : restoreCinta;
	}
}
