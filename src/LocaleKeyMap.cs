using System.Globalization;

public static class LocaleKeyMap
{
	/// <summary>
	/// The system language as an ISO 639-1 key, or fallback when the system has none.
	/// </summary>
	public static string GetSystemIso6391Key(string fallback)
	{
		string key = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		// The invariant culture answers "iv", which is no language.
		if (string.IsNullOrEmpty(key) || key == "iv")
		{
			return fallback;
		}
		return key;
	}
}
