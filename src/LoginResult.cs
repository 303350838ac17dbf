/// <summary>
/// Outcome of a login attempt; the ids are set only when online.
/// </summary>
public class LoginResult
{
	/// <summary>
	/// Only the Online factory fills in clide and cinta.
	/// </summary>
	public enum Code
	{
		OfflineMode,
		ShowDevLogin,
		Online,
	}

	public Code code;
	public string clide;
	public string cinta;

	/// <summary>
	/// These shared instances have public fields, so every caller that gets one holds the same
	/// object.
	/// </summary>
	public static readonly LoginResult OfflineMode = new LoginResult(Code.OfflineMode);
	public static readonly LoginResult ShowDevLogin = new LoginResult(Code.ShowDevLogin);

	public LoginResult(Code code, string clide = null, string cinta = null)
	{
		this.code = code;
		this.clide = clide;
		this.cinta = cinta;
	}

	public static LoginResult Online(string clide, string cinta)
	{
		return new LoginResult(Code.Online, clide, cinta);
	}

	public override string ToString()
	{
		// Null ids print as empty text, for example "OfflineMode clide= cinta=".
		return code + " clide=" + clide + " cinta=" + cinta;
	}
}
